/*
 * Popup page whose content comes from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Reservation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendStatementPopup : PopupPage
    {
        public SendStatementPopup()
        {
            // Named XAML controls exist only after this call.
            InitializeComponent();
        }
    }
}
