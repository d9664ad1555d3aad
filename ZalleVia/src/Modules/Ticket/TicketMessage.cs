/*
 * Holds one ticket message: its text, time, sender name and an IsMine flag.
 */
using System;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessage
    {
        public int Id { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public string UserName { get; set; }

        public bool IsMine { get; set; }

    }
}
