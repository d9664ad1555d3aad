/*
 * XAML-compiled page code-behind whose constructor only loads the page's markup.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Vehicles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewVehiclePage : NewVehiclePageBase
    {
        public NewVehiclePage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
