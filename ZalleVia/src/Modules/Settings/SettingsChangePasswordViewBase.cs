/*
 * Page base that binds a SettingsChangePasswordViewModel when it is constructed, and overrides the
 * authority members of BaseViewPage to return null, an empty string and false.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    public class SettingsChangePasswordViewBase : BaseViewPage
    {
        public SettingsChangePasswordViewBase()
        {
            this.InitViewModel<SettingsChangePasswordViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => String.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
