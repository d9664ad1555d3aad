/*
 * Base page for the campaign summary screen: the constructor passes its typed parameters to a
 * CampaignSummaryPageViewModel, and the overrides set the authority code and navigation
 * restrictions.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignSummaryPageBase: BaseViewPage
    {
        public CampaignSummaryPageBase(params TypedParameter[] parameters)
        {
            this.InitViewModel<CampaignSummaryPageViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // Returns a one-element array whose single entry is left at MenuAuthority's
                // default value.
                return new MenuAuthority[1];
            }
        }

        public override string AuthorityCode => "SpecialOffers";

        public override bool UseAuthorityControlTemplate => false;
    }
}
