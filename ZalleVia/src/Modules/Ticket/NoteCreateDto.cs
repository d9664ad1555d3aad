/*
 * Request body that sends a ticket's external id together with its notes.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.Ticket
{
    public class NoteCreateDto
    {
        public string TicketExternalId { get; set; }

        public List<TicketNoteDto> Notes { get; set; }
    }
}
