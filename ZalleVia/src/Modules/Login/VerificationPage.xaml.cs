/*
 * Base page that builds a VerificationViewModel from the Autofac parameters it is given and
 * declares no navigation restrictions, authority code or authority template.
 */
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
    public class VerificationPageBase : BaseViewPage
    {
        public VerificationPageBase(params TypedParameter[] parameters)
        {
            this.InitViewModel<VerificationViewModel>(parameters);
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
