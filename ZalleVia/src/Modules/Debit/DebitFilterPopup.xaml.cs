/*
 * Code-behind for a popup page whose layout is built from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebitFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public DebitFilterPopup()
        {
            // Creates the XAML-declared controls, so they must not be used before this call.
            InitializeComponent();
        }
    }
}
