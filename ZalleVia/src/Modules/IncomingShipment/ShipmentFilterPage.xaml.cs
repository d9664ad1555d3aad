/*
 * Builds a XAML-compiled filter page by handing the filter, the outgoing-shipment flag and an
 * optional callback to its base class as Autofac typed parameters, then loading the markup.
 */
using System; 
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.IncomingShipment {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShipmentFilterPage : ShipmentFilterPageBase
    {
        /// <summary>
        /// Each argument is wrapped in a TypedParameter tagged with its declared type, and Autofac
        /// matches such parameters by type rather than by position. The onFiltered callback may
        /// stay null.
        /// </summary>
        public ShipmentFilterPage (ZalleVia.Modules.IncomingShipment.Models.ShipmentFilterDto filter, bool isOutgoingShipment, global::System.Action<object> onFiltered = null) : base (new global::Autofac.TypedParameter(typeof (global::ZalleVia.Modules.IncomingShipment.Models.ShipmentFilterDto), filter), new global::Autofac.TypedParameter(typeof (bool), isOutgoingShipment), new global::Autofac.TypedParameter(typeof (global::System.Action<object>), onFiltered), new global::Autofac.TypedParameter(typeof (bool), isOutgoingShipment))
        {
            // Runs after the base constructor has received these parameters and builds the
            // controls declared in the page's XAML.
            InitializeComponent ();
        }
    }
}
