/*
 * Defines a popup page whose content comes entirely from its compiled XAML, with no added code
 * behavior.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddExpensePopup : PopupPage
    {
        public AddExpensePopup()
        {
            // Builds the controls declared in the XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
