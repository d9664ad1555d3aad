/*
 * Login page that creates its LoginViewModel on construction and reports no unauthorized menu
 * types, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Login
{
    public class LoginPageBase : BaseViewPage
    {
        public LoginPageBase() : base()
        {
            InitViewModel<LoginViewModel>();
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
