/*
 * Popup page code-behind whose layout is defined in XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Devices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchTypePopup : PopupPage
    {
        public MatchTypePopup()
        {
            // Builds the XAML-defined content; without it the popup would open empty.
            InitializeComponent();
        }
    }
}
