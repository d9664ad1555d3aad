/*
 * Code-behind for a popup page whose whole layout and behaviour come from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CollectionEntry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public CollectionFilterPopup()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
