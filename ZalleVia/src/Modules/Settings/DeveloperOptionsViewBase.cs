/*
 * Base page for developer options that binds DeveloperOptionsViewModel and turns off authority
 * checks, with no unauthorized menu types, an empty authority code and no authority template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Settings
{
    public class DeveloperOptionsViewBase : BaseViewPage
    {
        public DeveloperOptionsViewBase()
        {
            InitViewModel<DeveloperOptionsViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
