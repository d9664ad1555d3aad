/*
 * Left menu page that binds a MenuViewModel, returns null unauthorized types and an empty
 * authority code, and turns off the authority template.
 */
using ZalleVia.Core.View;

namespace ZalleVia.Modules.Menu
{
    public class LeftMenuBase : BaseViewPage
    {
        public LeftMenuBase()
        {
            InitViewModel<MenuViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
