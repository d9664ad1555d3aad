/*
 * Defines a XAML-compiled login page on LoginPageBase whose constructor only loads its
 * markup-defined controls.
 */
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
    using Rg.Plugins.Popup.Services;
    using Globalization;
    using Xamarin.Forms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : LoginPageBase
    {
        public Login()
        {
            // Builds the controls declared in XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
