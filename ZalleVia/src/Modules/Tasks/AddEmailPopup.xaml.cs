/*
 * Popup page whose content is declared in its XAML, which is compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEmailPopup : PopupPage
    {
        public AddEmailPopup()
        {
            // Builds the controls declared in the XAML; without this call the popup stays empty.
            InitializeComponent();
        }
    }
}
