/*
 * Page for a new incoming shipment whose XAML is compiled at build time and loaded by either
 * constructor, optionally with a shipment id.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.IncomingShipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewIncomingShipmentPage : NewIncomingShipmentPageBase
    {
        public NewIncomingShipmentPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The id goes to the base as an Autofac parameter matched by type string; the base
        /// constructor runs before InitializeComponent.
        /// </summary>
        public NewIncomingShipmentPage(string shipmentId) : base(new Autofac.TypedParameter(typeof(string),shipmentId))
        {
            InitializeComponent();
        }

    }
}
