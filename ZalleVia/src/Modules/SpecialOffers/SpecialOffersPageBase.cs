/*
 * Base page for special offers that creates a SpecialOffersPageViewModel, uses the "SpecialOffers"
 * authority code and authority control template, and lists default(MenuAuthority) as unauthorized.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SpecialOffers
{
    public class SpecialOffersPageBase : BaseViewPage
    {
        public SpecialOffersPageBase()
        {
            InitViewModel<SpecialOffersPageViewModel>();
        }

        /// <summary>
        /// A new array is allocated on each read of this property.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { default(MenuAuthority) };
        public override string AuthorityCode => "SpecialOffers";
        public override bool UseAuthorityControlTemplate => true;
    }
}
