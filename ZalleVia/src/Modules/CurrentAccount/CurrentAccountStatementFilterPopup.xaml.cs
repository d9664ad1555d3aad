/*
 * Code-behind for an Rg.Plugins.Popup page whose layout comes entirely from its XAML, compiled at
 * build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CurrentAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentAccountStatementFilterPopup : PopupPage
    {
        public CurrentAccountStatementFilterPopup()
        {
            // Builds the controls declared in the XAML; named elements are null until this call
            // runs.
            InitializeComponent();
        }
    }
}
