/*
 * Base page that sets up a ForgetPasswordViewModel when built and declares no authority code, no
 * blocked menu types and no authority template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.ForgetPassword
{
    public class ForgetBasePage : BaseViewPage
    {
        public ForgetBasePage()
        {
            // Runs in the constructor, so every page derived from this one gets the view model
            // before its own constructor body runs.
            InitViewModel<ForgetPasswordViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
