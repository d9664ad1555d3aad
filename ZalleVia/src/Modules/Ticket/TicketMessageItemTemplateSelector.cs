/*
 * Chooses the sender template for messages marked IsMine and the recipient template for every
 * other item, including null and items that are not a TicketMessageDto.
 */
using ZalleVia.Entities;
using ZalleVia.Modules.SearchModals;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketMessageItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TicketMessageSenderItemTemplate { get; set; }
        public DataTemplate TicketMessageReceipientItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is TicketMessageDto itemMessageDto && itemMessageDto.IsMine)
            {
                return TicketMessageSenderItemTemplate;
            }

            return TicketMessageReceipientItemTemplate;
        }
    }
}
