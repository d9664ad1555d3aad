/*
 * Code-behind for a page whose XAML is compiled at build time; its constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenancesPage : MaintenancesPageBase
    {
        public MaintenancesPage()
        {
            // Loads the page's XAML layout, so anything it declares exists only after this call.
            InitializeComponent();
        }
    }
}
