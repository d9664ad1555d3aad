/*
 * Base page that builds an AuditResultPageViewModel from the given typed parameters and sets the
 * "AuditRecord" authority code without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Audit
{
    public class AuditResultPageBase : BaseViewPage
    {
        public AuditResultPageBase(params TypedParameter[] param) : base()
        {
            InitViewModel<AuditResultPageViewModel>(param);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => "AuditRecord";

        public override bool UseAuthorityControlTemplate => false;
    }
}
