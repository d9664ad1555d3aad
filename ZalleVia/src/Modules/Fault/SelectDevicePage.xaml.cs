/*
 * Compiled XAML page whose constructor hands its maintenance flag to the base class as an Autofac
 * typed parameter.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Fault
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectDevicePage : SelectDevicePageBase
    {
        /// <summary>
        /// TypedParameter matches by type, so the flag fills any bool constructor parameter the
        /// base resolves.
        /// </summary>
        public SelectDevicePage(bool forMaintenance) : base(new TypedParameter(typeof(bool), forMaintenance))
        {
            InitializeComponent();
        }
    }
}
