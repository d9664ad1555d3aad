/*
 * Page base that builds a VehicleDetailViewModel from the given Autofac parameters, checks
 * authority under "VehicleList", bars one default-valued MenuAuthority and skips the authority
 * control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Vehicles
{
    public class VehicleDetailPageBase:BaseViewPage
    {
        public VehicleDetailPageBase(params TypedParameter[] parameters)
        {
            this.InitViewModel<VehicleDetailViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation =>
            new MenuAuthority[1];

        public override string AuthorityCode => "VehicleList";

        public override bool UseAuthorityControlTemplate => false;
    }
}
