/*
 * Code-behind for a compiled-XAML page whose optional constructor argument, an external id, is
 * passed to the base class as an Autofac typed parameter.
 */
using Autofac;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.MeterReadings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewMeterReadingPage : NewMeterReadingPageBase
    {
        public NewMeterReadingPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An Autofac TypedParameter matches by type, not by name, so this id would fill a string
        /// constructor parameter.
        /// </summary>
        public NewMeterReadingPage(string meterReadingExternalId) : base(new TypedParameter(typeof(string), meterReadingExternalId))
        {
            InitializeComponent();
        }
    }
}
