/*
 * Code-behind for a build-time-compiled XAML page whose constructor only loads its XAML-defined
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Reservation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationsPage : ReservationsPageBase
    {
        public ReservationsPage()
        {
            // Generated from the XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
