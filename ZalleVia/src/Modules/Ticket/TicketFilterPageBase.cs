/*
 * Base page for ticket filter views that checks authority under the "Ticket" code without using
 * the authority control template.
 */
#region Using

using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

#endregion

namespace ZalleVia.Modules.Ticket
{
    public class TicketFilterPageBase : BaseViewPage
    {
        public override string AuthorityCode => "Ticket";
        public override bool UseAuthorityControlTemplate => false;
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { default };
    }
}
