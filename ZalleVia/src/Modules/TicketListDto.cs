/*
 * Holds one row of a ticket list. Its status drives the row's colour and grouping text through
 * extension methods, and ToDetailPage picks which detail page opens for the ticket, passing along
 * the caller's permission.
 */
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Ticket;
using Xamarin.Forms;

namespace ZalleVia.Modules
{
    public class TicketListDto
    {
        public string TicketExternalId { get; set; }
        public string Title { get; set; }
        public string ApartmentName { get; set; }
        public string AssignedPersonel { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public TicketStatus Status { get; set; }
        /// <summary>
        /// Recomputed on each read, and this class raises no change notification, so a bound view
        /// will not see a later Status change.
        /// </summary>
        public Color StatusColor => Status.ToColor();
        public string StatusTextForGrouping => Status.ToGroupText();
        public Page ToDetailPage(SecurityGroupDto permission)
        {
            // Pending, Checking, Deferred, Delivered, Plan, WaitingUserResponse, NotCompleted,
            // Working and NotCovered open TicketDetail; Completed and Rejected open
            // CompletedTicketDetail.
            switch (Status)
            {
                case TicketStatus.Pending:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.Completed:
                    return new CompletedTicketDetail(TicketExternalId, permission);
                case TicketStatus.Rejected:
                    return new CompletedTicketDetail(TicketExternalId, permission);
                case TicketStatus.Checking:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.Deferred:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.Delivered:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.Plan:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.WaitingUserResponse:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.NotCompleted:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.Working:
                    return new TicketDetail(TicketExternalId, permission);
                case TicketStatus.NotCovered:
                    return new TicketDetail(TicketExternalId, permission);
                // Any status not listed above, including enum values added later, opens
                // CompletedTicketDetail.
                default:
                    return new CompletedTicketDetail(TicketExternalId, permission);
            }
        }
    }
}
