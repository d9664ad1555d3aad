/*
 * Code-behind for the incoming shipment form. The constructor attaches a
 * NewIncomingShipmentViewModel through InitViewModel before InitializeComponent builds the XAML
 * view, and the empty NewIncomingShipmentPageBase only derives from BaseViewPage.
 */
using ZalleVia.Core.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.IncomingShipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewIncomingShipmentPage : NewIncomingShipmentPageBase
    {

        public NewIncomingShipmentPage()
        {
            InitViewModel<NewIncomingShipmentViewModel>();
            InitializeComponent();
        }
    }

    public class NewIncomingShipmentPageBase : BaseViewPage { }
}
