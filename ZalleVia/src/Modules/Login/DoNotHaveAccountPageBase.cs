/*
 * Base for a page that creates a LoginViewModel when built, and reports no restricted menu
 * authorities, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Login
{
    public class DoNotHaveAccountPageBase : BaseViewPage
    {
        public DoNotHaveAccountPageBase() {
            this.InitViewModel<LoginViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => "";

        public override bool UseAuthorityControlTemplate => false;
    }
}
