/*
 * Base page for a running tour: the constructor passes any typed parameters on to set up a
 * TourRunningViewModel, and the authority members return null, an empty code and false.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.Tours
{
    public class TourRunningPageBase : BaseViewPage
    {
        public TourRunningPageBase(params TypedParameter[] param)
        {
            this.InitViewModel<TourRunningViewModel>(param);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
