/*
 * Code-behind for a popup page whose layout comes entirely from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatementFilterPopup : PopupPage
    {
        public StatementFilterPopup()
        {
            // Builds the XAML-defined content; named elements are unusable until this runs.
            InitializeComponent();
        }
    }
}
