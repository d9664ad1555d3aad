/*
 * Base page for device selection that creates SelectDevicePageViewModel from the given parameters
 * and declares authority code "DeviceList". It blocks navigation for read-only and unauthorized
 * users and uses the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Fault
{
    public class SelectDevicePageBase : BaseViewPage
    {
        public SelectDevicePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<SelectDevicePageViewModel>(parameters);
        }

        public override string AuthorityCode => "DeviceList";
    

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.OnlyRead, MenuAuthority.UnAuthority };

        public override bool UseAuthorityControlTemplate => true;
    }
}
