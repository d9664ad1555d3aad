/*
 * Page that builds a TicketDetailViewModel from the given Autofac parameters and places itself
 * under the "Ticket" authority using the authority control template.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Ticket
{
    public class TicketDetailBase : BaseViewPage
    {
        public TicketDetailBase(params TypedParameter[] parameters)
        {
            InitViewModel<TicketDetailViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[] {MenuAuthority.Ticket};

        public override string AuthorityCode => "Ticket";

        public override bool UseAuthorityControlTemplate => true;

    }
}
