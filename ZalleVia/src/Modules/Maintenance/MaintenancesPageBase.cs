/*
 * Configures the maintenance list page: no navigation-bar shadow and MaintenancesPageViewModel as
 * its view model.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenancesPageBase : BaseViewPage
    {
        public MaintenancesPageBase()
        {
            IsNavigationBarShadowEnabled = false;
            InitViewModel<MaintenancesPageViewModel>();
        }

        /// <summary>
        /// Holds one element, the default MenuAuthority value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "MaintenanceOrder";

        public override bool UseAuthorityControlTemplate => true;
    }
}
