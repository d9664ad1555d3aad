/*
 * A XAML-compiled content view whose constructor only loads its markup through InitializeComponent
 * and adds no behavior of its own.
 */
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankIntegrationNotFound : ContentView
    {
        public BankIntegrationNotFound()
        {
            InitializeComponent();
        }
    }
}
