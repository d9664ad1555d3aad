/*
 * Exposes MenuAuthority.Worker under an inventory-management name as a compile-time constant.
 */
namespace ZalleVia.Modules
{
    public static class MenuConstants
    {
        public static class InventoryManagementTypes
        {
            public const Menu.MenuAuthority Worker = Menu.MenuAuthority.Worker;
        }
    }
}
