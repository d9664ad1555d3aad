/*
 * Code-behind for a XAML page compiled at build time; the constructor loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketFilterPage : TicketFilterPageBase
    {
        public TicketFilterPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
