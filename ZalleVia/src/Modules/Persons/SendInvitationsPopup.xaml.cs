/*
 * A popup page whose controls come from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons {
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendInvitationsPopup : PopupPage {

        public SendInvitationsPopup() {
            // Builds the XAML-declared controls; without it the popup shows nothing.
            InitializeComponent();
        }
    }
}
