/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NfcRematchPopup : PopupPage
    {
        public NfcRematchPopup()
        {
            // Loads the XAML-defined layout; without this call the popup has no content.
            InitializeComponent();
        }
    }
}
