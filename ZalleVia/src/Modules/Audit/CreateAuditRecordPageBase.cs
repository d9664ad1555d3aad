/*
 * Page base that creates its CreateAuditRecordPageViewModel from the constructor's typed
 * parameters and supplies authority settings keyed by "AuditRecord".
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Audit
{
    public class CreateAuditRecordPageBase : BaseViewPage
    {
        public CreateAuditRecordPageBase(params TypedParameter[] param) : base()
        {
            InitViewModel<CreateAuditRecordPageViewModel>(param);
        }
        /// <summary>
        /// A new array is returned on each read, listing both read-only and no authority as
        /// unauthorized for navigation.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.OnlyRead, MenuAuthority.UnAuthority };

        public override string AuthorityCode => "AuditRecord";

        public override bool UseAuthorityControlTemplate => true;
    }
}
