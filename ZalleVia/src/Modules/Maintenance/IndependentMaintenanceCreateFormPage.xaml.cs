
/*
 * Backs the form page for creating an independent maintenance. The page takes the create DTO and
 * the device detail and wraps each in an Autofac TypedParameter. The base class passes these to
 * InitViewModel, which builds an IndependentMaintenanceCreateFormViewModel with them.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Autofac;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
    public partial class IndependentMaintenanceCreateFormPage : IndependentMaintenanceCreateFormPageBase
    {
        public IndependentMaintenanceCreateFormPage(MaintenanceCreateDto maintenance, DeviceDetailDto deviceDetail)
            : base(new TypedParameter(typeof(MaintenanceCreateDto), maintenance), new TypedParameter(typeof(DeviceDetailDto), deviceDetail))
        {
            InitializeComponent();
        }
    }

    public class IndependentMaintenanceCreateFormPageBase : BaseViewPage
    {
        /// <summary>
        /// This is a one-element array holding the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "MaintenanceOrder";
        public override bool UseAuthorityControlTemplate => true;

        /// <summary>
        /// The parameters are forwarded unchanged, so their types must match what the view model's
        /// constructor asks for.
        /// </summary>
        public IndependentMaintenanceCreateFormPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<IndependentMaintenanceCreateFormViewModel>(parameters);
        }
    }
}
