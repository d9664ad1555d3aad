/*
 * Sets up the faults page: it turns off the navigation bar shadow, binds FaultsPageViewModel, and
 * declares the "FaultRecord" authority code with the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac.Core;

namespace ZalleVia.Modules.Fault
{
    public class FaultsPageBase : BaseViewPage
    {
        public FaultsPageBase() : base()
        {
            IsNavigationBarShadowEnabled = false;
            InitViewModel<FaultsPageViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[] { MenuAuthority.Violation };
        public override string AuthorityCode => "FaultRecord";
        public override bool UseAuthorityControlTemplate => true;
    }
}
