/*
 * A page for creating a ticket. Its constructor attaches NewTicketViewModel, and under authority
 * code "Ticket" it bars the OnlyRead and UnAuthority types from navigating to it.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Ticket
{
    public class NewTicketBase : BaseViewPage
    {
        public NewTicketBase()
        {
            this.InitViewModel<NewTicketViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.OnlyRead, MenuAuthority.UnAuthority };
        public override string AuthorityCode => "Ticket";
        public override bool UseAuthorityControlTemplate => true;
    }
}
