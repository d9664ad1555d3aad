/*
 * Code-behind for a compiled XAML page that builds its controls and hands an optional device
 * external id to its base class as an Autofac parameter.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace ZalleVia.Modules.Devices
{
    /// <summary>
    /// YENİ CİHAZ EKRANI
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewDevicePage : NewDevicePageBase
    {
        public NewDevicePage() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The id is wrapped as an Autofac TypedParameter, so it is matched by its string type
        /// rather than by name when the base uses it.
        /// </summary>
        public NewDevicePage(string deviceExternalId) : base(new TypedParameter(typeof(string), deviceExternalId))
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
