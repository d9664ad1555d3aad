/*
 * Code-behind for a compiled XAML page that hands a ticket's external id to its base class, then
 * loads its markup.
 */
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketSendMessage : TicketSendMessageBase
    {
        /// <summary>
        /// Autofac's TypedParameter supplies the id to any resolved constructor parameter of type
        /// string.
        /// </summary>
        public TicketSendMessage(string ticketExternalId) : base(new TypedParameter(typeof(string), ticketExternalId))
        {
            InitializeComponent();
        }
    }
}
