/*
 * Code-behind for a Xamarin.Forms page whose XAML markup is compiled at build time.
 */
using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToursPage : ToursPageBase
    {
        public ToursPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
