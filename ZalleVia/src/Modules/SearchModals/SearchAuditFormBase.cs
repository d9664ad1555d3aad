/*
 * Page base that binds SearchAuditFormViewModel when constructed and requires the "AuditRecord"
 * authority code, without using the authority control template.
 */
using ZalleVia.Core.View;
using Autofac.Core;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchAuditFormBase : BaseViewPage
    {
        public SearchAuditFormBase()
        {
            this.InitViewModel<SearchAuditFormViewModel>();
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => "AuditRecord";
        public override bool UseAuthorityControlTemplate => false;
    }
}
