/*
 * Xamarin.Forms page whose XAML markup is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlListsPage : ControlListsPageBase
    {
        public ControlListsPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
