/*
 * Base page for the device list that passes any Autofac typed constructor parameters to a
 * DeviceListViewModel and declares the page's access settings.
 */
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.Devices
{
    public class DeviceListPageBase : Core.View.BaseViewPage
    {
        public DeviceListPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<DeviceListViewModel>(parameters);
        }

        /// <summary>
        /// Worker is the only type listed as unauthorized for navigation to this page.
        /// </summary>
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[]
        {
            MenuConstants.InventoryManagementTypes.Worker
        };

        public override string AuthorityCode => "DeviceList";
        public override bool UseAuthorityControlTemplate => true;
    }
}
