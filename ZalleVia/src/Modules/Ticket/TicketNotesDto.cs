/*
 * A ticket note whose Text raises a change notification on each set, so bound views refresh. IsNew
 * and InternalId are JsonIgnore and exist only locally.
 */
using System;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Ticket
{
    public class TicketNotesDto : Core.Base.BindableBase
    {
        public int Id { get; set; }
        private string _text;

        public string Text
        {
            get { return _text; }
            set { _text = value; OnPropertyChanged(); }
        }

        public DateTime Date { get; set; }

        [JsonIgnore]
        public bool IsNew { get; set; }

        [JsonIgnore]
        public int InternalId { get; set; }
    }
}
