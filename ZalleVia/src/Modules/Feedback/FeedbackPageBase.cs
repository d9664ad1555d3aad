/*
 * Page base that builds a FeedbackPageViewModel from the given Autofac parameters and opts out of
 * authority control, with no blocked menu authorities, no authority code and no authority
 * template.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Feedback
{
    public class FeedbackPageBase : BaseViewPage
    {
        public FeedbackPageBase(params TypedParameter[] parameters) {

            InitViewModel<FeedbackPageViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
