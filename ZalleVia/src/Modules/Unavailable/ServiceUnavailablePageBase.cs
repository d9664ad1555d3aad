/*
 * A page that sets ServiceUnavailablePageViewModel as its view model when constructed, and
 * overrides the authority members to return no menu authorities, an empty authority code and no
 * authority control template.
 */
using ZalleVia.Core.Validation;
using Autofac.Core;
using Xamarin.Forms;
using Xamarin.Essentials;
using ZalleVia.Core.View;
using Autofac;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Unavailable
{
    public class ServiceUnavailablePageBase : BaseViewPage
    {
        public ServiceUnavailablePageBase()
        {
            this.InitViewModel<ServiceUnavailablePageViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
