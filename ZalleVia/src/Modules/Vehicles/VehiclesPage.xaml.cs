/*
 * Xamarin.Forms page code-behind whose XAML markup is compiled at build time.
 */
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Vehicles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehiclesPage : VehiclesPageBase
    {
        public VehiclesPage() : base()
        {
            // Builds the controls declared in XAML, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}
