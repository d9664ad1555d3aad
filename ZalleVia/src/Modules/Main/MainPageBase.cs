/*
 * Page base for the main screen that binds a MainPageViewModel when constructed, and declares no
 * unauthorized navigation types, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Main
{
    public class MainPageBase : BaseViewPage
    {
        protected MainPageBase()
        {
            InitViewModel<MainPageViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
