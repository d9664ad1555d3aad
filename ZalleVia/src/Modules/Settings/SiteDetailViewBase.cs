/*
 * A page shell for site details: its constructor binds a SiteDetailViewModel, and it declares
 * authority code "Contact", a null unauthorized-navigation list and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Settings
{
    public class SiteDetailViewBase : BaseViewPage
    {
        public SiteDetailViewBase()
        {
            this.InitViewModel<SiteDetailViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => "Contact";
        public override bool UseAuthorityControlTemplate => false;
    }

}
