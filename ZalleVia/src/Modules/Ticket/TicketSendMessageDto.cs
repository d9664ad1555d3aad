/*
 * Request body that holds a ticket's external id and one message text.
 */
namespace ZalleVia.Modules.Ticket
{
    public class TicketSendMessageDto
    {
        public string TicketExternalId { get; set; }
        public string Message { get; set; }
    }
}
