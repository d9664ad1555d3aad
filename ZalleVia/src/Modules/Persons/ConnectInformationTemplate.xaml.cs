/*
 * A Xamarin.Forms view whose layout is declared in XAML and compiled at build time.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectInformationTemplate : ContentView
    {
        public ConnectInformationTemplate()
        {
            // Builds the XAML-declared children, so named elements stay null until this returns.
            InitializeComponent();
        }
    }
}
