/*
 * Base page for maintenance detail views that builds a MaintenanceDetailPageViewModel from the
 * Autofac parameters it receives and declares the "MaintenanceOrder" authority code, with the
 * authority control template on.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceDetailBase : BaseViewPage
    {
        public MaintenanceDetailBase(params TypedParameter[] parameters) 
        {
            this.InitViewModel<MaintenanceDetailPageViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation { get { return new MenuAuthority[1]; } }
        public override string AuthorityCode => "MaintenanceOrder";
        public override bool UseAuthorityControlTemplate => true;
    }
}
