/*
 * Code-behind for a Rg.Plugins popup page whose content comes entirely from its XAML-compiled
 * markup.
 */
using Syncfusion.SfPdfViewer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoExpensePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public InfoExpensePopup()
        {
            // Builds the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
