/*
 * Popup page whose layout comes entirely from its compiled XAML markup.
 */
namespace ZalleVia.Modules.Tours
{
    using Globalization;
    using Rg.Plugins.Popup.Animations;
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNotePopup : PopupPage
    {
        public AddNotePopup()
        {
            // Loads the XAML-declared controls; without it the popup renders empty.
            this.InitializeComponent();
        }
    }
}
