/*
 * Page that builds a CampaignsPageViewModel from the given parameters and declares the
 * "SpecialOffers" authority code without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignsPageBase : BaseViewPage
    {
        public CampaignsPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<CampaignsPageViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "SpecialOffers";
        public override bool UseAuthorityControlTemplate => false;
    }
}
