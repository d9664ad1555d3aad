/*
 * Page that creates its SearchDeviceTypeViewModel at construction and requires the
 * "MaintenanceOrder" authority shown through the authority control template. Its
 * unauthorized-types list holds one default MenuAuthority entry.
 */
using ZalleVia.Core.View;
using Autofac.Core;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchDeviceTypeBase : BaseViewPage
    {
        public SearchDeviceTypeBase()
        {
            this.InitViewModel<SearchDeviceTypeViewModel>();
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[1];
        public override string AuthorityCode => "MaintenanceOrder";
        public override bool UseAuthorityControlTemplate => true;
    }
}
