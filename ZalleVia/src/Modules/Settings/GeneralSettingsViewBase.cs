/*
 * Settings page that sets up its GeneralSettingsViewModel in the constructor and overrides the
 * base page's authority members with null, an empty code and false.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
    public class GeneralSettingsViewBase : BaseViewPage
    {
        public GeneralSettingsViewBase()
        {
            this.InitViewModel<GeneralSettingsViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
