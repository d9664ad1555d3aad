/*
 * Page base that creates a ControlPointActivityViewModel from the caller's parameters and
 * overrides the base page's authority settings: the "SecurityTour" code, the authority control
 * template, and blocking residents from navigation.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.ControlPoints
{
    public class ControlPointActivityPageBase : BaseViewPage
    {
        public ControlPointActivityPageBase(params TypedParameter[] parameters) {
            InitViewModel<ControlPointActivityViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation { get { return new[] { MenuAuthority.Resident }; } }

        public override string AuthorityCode {
            get {
                return "SecurityTour";
            }
        }

        public override bool UseAuthorityControlTemplate {
            get {
                return true;   
            }
        }
    }
}
