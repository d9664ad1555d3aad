/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEnvironmentPopup : PopupPage
    {
        public ChangeEnvironmentPopup()
        {
            // Loads the XAML layout, so controls declared there exist only after this call.
            InitializeComponent();

        }
    }
}
