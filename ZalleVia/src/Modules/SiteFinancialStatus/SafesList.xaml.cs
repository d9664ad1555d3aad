/*
 * Reusable content view whose layout comes entirely from its paired XAML markup, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafesList : ContentView
    {
        public SafesList()
        {
            // Builds the XAML-declared controls; they cannot be used before this call.
            InitializeComponent();
        }
    }
}
