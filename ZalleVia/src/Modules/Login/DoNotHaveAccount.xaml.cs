/*
 * Code-behind for a compiled XAML page whose constructor only builds the declared UI.
 */
using ZalleVia.Core.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoNotHaveAccount : DoNotHaveAccountPageBase
    {
        public DoNotHaveAccount()
        {
            // Creates the XAML-declared elements, so it must run before any code uses them.
            InitializeComponent();
        }
    }
}
