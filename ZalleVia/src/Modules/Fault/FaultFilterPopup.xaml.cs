/*
 * Popup page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace ZalleVia.Modules.Fault
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaultFilterPopup : PopupPage
    {
        public FaultFilterPopup()
        {
            // Loads the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
