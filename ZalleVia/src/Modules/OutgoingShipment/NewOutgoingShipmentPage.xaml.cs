/*
 * Xamarin.Forms page whose layout is compiled from XAML; both constructors build that layout, and
 * one also hands a shipment id to the base class.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.OutgoingShipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewOutgoingShipmentPage : NewOutgoingShipmentPageBase
    {
        public NewOutgoingShipmentPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The id is wrapped as an Autofac TypedParameter, which Autofac matches by its string type
        /// rather than by name.
        /// </summary>
        public NewOutgoingShipmentPage(string shipmentId) : base(new TypedParameter(typeof(string), shipmentId))
        {
            InitializeComponent();
        }
    }
}
