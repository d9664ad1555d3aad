/*
 * Page that builds a NewVehicleViewModel from its constructor parameters, lists FullAccess as an
 * unauthorized type for navigation, reports the VehicleList authority code and turns off the
 * authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Vehicles
{
    public class NewVehiclePageBase : BaseViewPage
    {
        public NewVehiclePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewVehicleViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[]
        {
            MenuAuthority.FullAccess
        
        };

        public override string AuthorityCode => "VehicleList";
        public override bool UseAuthorityControlTemplate => false;
    }
}
