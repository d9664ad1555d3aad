/*
 * Page base that builds a CampaignDetailPageViewModel from Autofac typed parameters and fixes its
 * authority code to "SpecialOffers" without the authority control template.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignDetailPageBase : BaseViewPage
    {
        public CampaignDetailPageBase(params TypedParameter[] parameters) : base()
        {
            InitViewModel<CampaignDetailPageViewModel>(parameters);
        }


        /// <summary>
        /// Each access returns a new one-element array whose only entry is MenuAuthority's default
        /// value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "SpecialOffers";
        public override bool UseAuthorityControlTemplate => false;
    }
}
