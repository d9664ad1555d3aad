/*
 * Ticket note whose Text is set through BindableBase.SetProperty, unlike the plain
 * auto-properties; IsNew is kept out of JSON by JsonIgnore.
 */
using System;
using ZalleVia.Core.Base;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Ticket
{
    public class TicketNoteDto : BindableBase
    {
        private string _text;
        public string NoteExternalId { get; set; }
        
        public DateTime Date { get; set; }

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        [JsonIgnore]
        public bool IsNew { get; set; }
    }
}
