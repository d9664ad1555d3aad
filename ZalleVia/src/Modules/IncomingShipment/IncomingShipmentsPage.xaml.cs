/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled and built when the page is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZalleVia.Modules.IncomingShipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingShipmentsPage : IncomingShipmentsPageBase
    {
        public IncomingShipmentsPage() : base()
        {
            // Runs after the base constructor, so the base class is set up before the XAML
            // controls load.
            InitializeComponent();
        }
    }
}
