/*
 * Code-behind whose constructor only builds the view from its XAML, which is compiled at build
 * time.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddPhonePopup
    {
        public AddPhonePopup()
        {
			// Controls named in the XAML stay null until this call returns.
			InitializeComponent();
        }
    }
}
