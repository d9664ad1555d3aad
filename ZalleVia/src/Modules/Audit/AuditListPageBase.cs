/*
 * A page that builds its AuditListPageViewModel from constructor parameters and sets the authority
 * code used for navigation checks.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Audit
{
    public class AuditListPageBase : BaseViewPage
    {
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[] { default(MenuAuthority) };
        /// <summary>
        /// Şuan bağlı olunan denetim yetki kodu
        /// </summary>
        public override string AuthorityCode => "AuditRecord";

        /// <summary>
        /// Turns off the authority control template for this page.
        /// </summary>
        public override bool UseAuthorityControlTemplate => false;
        public AuditListPageBase(params TypedParameter[] param)
        {
            this.InitViewModel<AuditListPageViewModel>(param);
        }
    }
}
