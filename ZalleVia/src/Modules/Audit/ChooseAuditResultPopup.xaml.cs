/*
 * Code-behind for a popup page whose content is defined in compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseAuditResultPopup : PopupPage
    {
        public ChooseAuditResultPopup()
        {
            // Loads the XAML layout, which must happen before any XAML-named element is used.
            InitializeComponent();
        }
    }
}
