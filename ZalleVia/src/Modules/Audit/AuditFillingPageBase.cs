/*
 * Page base that builds an AuditFillingPageViewModel from the given named parameters and reports
 * the authority code "AuditRecord", with no navigation-blocking authority types and no authority
 * control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;


namespace ZalleVia.Modules.Audit
{
    public class AuditFillingPageBase : BaseViewPage
    {
        public AuditFillingPageBase(params Autofac.NamedParameter[] param)

        {
            InitViewModel<AuditFillingPageViewModel>(param);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => "AuditRecord";
        public override bool UseAuthorityControlTemplate => false;
    }
}
