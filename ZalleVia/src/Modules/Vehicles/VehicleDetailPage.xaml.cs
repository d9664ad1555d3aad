/*
 * Code-behind for a compiled XAML vehicle detail page that passes a vehicle's external id to its
 * base class as an Autofac typed parameter.
 */
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Vehicles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleDetailPage : VehicleDetailPageBase
    {
        /// <summary>
        /// Autofac's TypedParameter matches by type, so the id goes to a string-typed parameter.
        /// </summary>
        public VehicleDetailPage(string vehicleExternalId)
            : base(new TypedParameter(typeof(string), vehicleExternalId))
        {
            // Builds the XAML-defined controls after the base constructor has run.
            InitializeComponent();
        }
    }
}
