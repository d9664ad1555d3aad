/*
 * Popup page whose content is defined entirely in its XAML, which is compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskFilterPopup : PopupPage
    {
        public TaskFilterPopup()
        {
            // Without this call the content defined in the XAML never appears.
            InitializeComponent();
        }
    }
}
