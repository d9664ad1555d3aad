/*
 * Ticket header data read with Newtonsoft.Json. The status color and grouping text are computed
 * from Status on each read, and JsonIgnore keeps them out of JSON in both directions.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessageDetail
    {
        public int Id { get; set; }

        public DateTime Date { get; set; }

        public string Subject { get; set; }

        public TicketStatus Status { get; set; }

        [JsonIgnore]
        public Color StatusColor => Status.ToTicketStatusColor();

        [JsonIgnore]
        public string StatusTextForGrouping => Status.ToTicketGroupText();
    }
}
