/*
 * The list page for current accounts: it builds a CurrentAccountViewModel with no parameters,
 * under the same CurrentAccount code as the detail page.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.CurrentAccount
{
    public class CurrentAccountListBase : BaseViewPage
    {
        public CurrentAccountListBase() : base()
        {
            InitViewModel<CurrentAccountViewModel>();
        }
        /// <summary>
        /// Written out here but equal to the detail page's new MenuAuthority[1]: one element, the
        /// enum's zero value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[]
        {
            default(MenuAuthority)
        };

        public override string AuthorityCode => "CurrentAccount";

        public override bool UseAuthorityControlTemplate => false;
    }
}
