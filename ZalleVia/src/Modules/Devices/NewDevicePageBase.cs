using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.Devices
{
    public class NewDevicePageBase : Core.View.BaseViewPage
    {
        public NewDevicePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewDeviceViewModel>(parameters);
        }

        /// <summary>
        /// This page creates and edits devices, so read-only or no access to the device list is
        /// refused.
        /// </summary>
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[] { Menu.MenuAuthority.OnlyRead, Menu.MenuAuthority.UnAuthority };
        public override string AuthorityCode => "DeviceList";
        public override bool UseAuthorityControlTemplate => true;
    }
}
