/*
 * Code-behind for a page whose XAML is compiled at build time; the constructor only loads that
 * markup.
 */
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Devices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceListPage : DeviceListPageBase
    {
        public DeviceListPage() : base()
        {
            // Builds the controls declared in the page's XAML, after the base constructor has run.
            InitializeComponent();
        }
    }
}
