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
            // TypedParameter derives from ConstantParameter, so array covariance makes this cast
            // succeed for any non-null array.
            this.InitViewModel<TourRunningViewModel>(param as ConstantParameter[]);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
