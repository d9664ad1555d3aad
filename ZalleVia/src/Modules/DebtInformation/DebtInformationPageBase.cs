/*
 * Attaches the debt information page to its view model and returns null navigation restrictions,
 * an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.DebtInformation
{
    public class DebtInformationPageBase : BaseViewPage
    {
        public DebtInformationPageBase()
        {
            InitViewModel<DebtInformationPageViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
