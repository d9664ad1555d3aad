/*
 * Code-behind for a popup page whose content is declared in compiled XAML; it only loads that
 * content.
 */
namespace ZalleVia.Modules.UnpaidInvoices
{
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPopup : PopupPage
    {
        
        public FilterPopup()
        {
            // Builds the elements declared in XAML; without this call the popup shows empty.
            InitializeComponent();
        }
    }
}
