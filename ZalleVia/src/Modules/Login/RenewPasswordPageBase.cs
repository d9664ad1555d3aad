/*
 * Page base for password renewal that requires no authority: it blocks no menu types, has an empty
 * authority code and no authority template, and binds RenewPasswordViewModel.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Login
{
    public class RenewPasswordPageBase : BaseViewPage
    {
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;

        public RenewPasswordPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<RenewPasswordViewModel>(parameters);
        }
    }
}
