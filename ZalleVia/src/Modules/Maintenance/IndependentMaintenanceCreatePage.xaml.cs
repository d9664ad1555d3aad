/*
 * Page for starting an independent maintenance. The base class builds an
 * IndependentMaintenanceCreateViewModel through InitViewModel with Autofac typed parameters, and
 * declares the authority rules: code "MaintenanceOrder", the authority control template, and
 * navigation blocked for TechnicalManager.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
    public class IndependentMaintenanceCreatePageBase : BaseViewPage
    {
        public IndependentMaintenanceCreatePageBase(params TypedParameter[] parameters)
        {

            InitViewModel<IndependentMaintenanceCreateViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.TechnicalManager };

        public override string AuthorityCode => "MaintenanceOrder";
        public override bool UseAuthorityControlTemplate => true;
    }

    public partial class IndependentMaintenanceCreatePage : IndependentMaintenanceCreatePageBase
    {
        /// <summary>
        /// The id is passed as a string-typed parameter, which matches deviceExternalId, the only
        /// string argument of the view model's constructor.
        /// </summary>
        public IndependentMaintenanceCreatePage(string deviceExternalId) : base(new TypedParameter(typeof(string), deviceExternalId))
        {
            this.InitializeComponent();
        }
    }
}
