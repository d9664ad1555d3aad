/*
 * Pairs a ticket's header with its message list. The setter raises a notification when the list is
 * replaced; ObservableRangeCollection lets several messages be added with a single notification.
 */
using ZalleVia.Core.Base;
using MvvmHelpers;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessagesDto : BindableBase
    {
        public TicketMessageDetailDto Ticket { get; set; }
        private ObservableRangeCollection<TicketMessageDto> _messages;
        public ObservableRangeCollection<TicketMessageDto> Messages
        {
            get => _messages;
            set => this.SetProperty(ref _messages, value);
        }
    }
}
