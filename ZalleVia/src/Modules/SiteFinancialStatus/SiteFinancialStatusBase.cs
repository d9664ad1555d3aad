/*
 * Sets up the site financial status page with its view model and no navigation bar shadow, using
 * the "SiteFinancialStatus" authority code without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public class SiteFinancialStatusBase : BaseViewPage
    {
        public SiteFinancialStatusBase()
        {
            IsNavigationBarShadowEnabled = false;
            this.InitViewModel<SiteFinancialStatusViewModel>();
        }
        /// <summary>
        /// A fresh array holding one element with MenuAuthority's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "SiteFinancialStatus";
        public override bool UseAuthorityControlTemplate => false;


    }
}
