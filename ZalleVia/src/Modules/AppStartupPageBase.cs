/*
 * Base page for the startup screen that binds AppStartupPageViewModel. It reports no unauthorized
 * menu types, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.IOC;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Autofac;
using FFImageLoading;
using FFImageLoading.Cache;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules

{
    public class AppStartupPageBase : BaseViewPage
    {
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => "";

        public override bool UseAuthorityControlTemplate => false;

        protected AppStartupPageBase(params TypedParameter[] parameters) : base()
        {

            // Forwards the subclass's Autofac parameters unchanged to InitViewModel.
            InitViewModel<AppStartupPageViewModel>(parameters);

        }
    }
}
