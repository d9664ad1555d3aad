/*
 * One message in a ticket thread, with its text, time, author name and an IsMine flag.
 */
using System;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessageDto
    {
        public string ExternalId { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public string UserName { get; set; }

        public bool IsMine { get; set; }
    }
}
