/*
 * Ticket summary whose StatusColor and StatusTextForGrouping are computed from Status on each read
 * and marked JsonIgnore, so they are never serialized.
 */
using System;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessageDetailDto
    {

        public string TicketExternalId { get; set; }

        public DateTime Date { get; set; }

        public string Subject { get; set; }

        public TicketStatus Status { get; set; }

        [JsonIgnore]
        public Xamarin.Forms.Color StatusColor => Status.ToColor();

        [JsonIgnore]
        public string StatusTextForGrouping => Status.ToGroupText();
    }
}
