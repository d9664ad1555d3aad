/*
 * Page base that builds a TourCompleteViewModel from the given Autofac typed parameters and opts
 * out of authority checks: empty authority code, no authority control template, no blocked
 * navigation types.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class TourCompletePageBase : BaseViewPage
    {
        public TourCompletePageBase(params TypedParameter[] parameters) : base()
        {
            InitViewModel<TourCompleteViewModel>(parameters);
        }
        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
    }
}
