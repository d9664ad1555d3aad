/*
 * A page base that passes its typed parameters to InitViewModel for CampaignRegisterPageViewModel,
 * reports the authority code SpecialOffers and opts out of the authority control template.
 */
using ZalleVia.Core.View;
using Autofac;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignRegisterPageBase : BaseViewPage
    {
        public CampaignRegisterPageBase(params TypedParameter[] parameters) : base()
        {
            InitViewModel<CampaignRegisterPageViewModel>(parameters);
        }

        /// <summary>
        /// Builds a new array on each read, so no two callers share one.
        /// </summary>
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // One element holding the enum's default value.
                return new Menu.MenuAuthority[1];
            }
        }

        public override string AuthorityCode
        {
            get { return "SpecialOffers"; }
        }

        public override bool UseAuthorityControlTemplate
        {
            get
            {
                return false;
            }
        }
    }
}
