/*
 * Code-behind for a Rg.Plugins.Popup page whose layout is declared in XAML and compiled at build
 * time.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNotePopup : PopupPage
    {
        public AddNotePopup()
        {
			// Builds the XAML-declared controls, so any code that uses them must run after this
			// call.
			InitializeComponent();
        }
    }
}
