/*
 * Page that offers a command to open this app's store listing for the current platform, with a
 * visibility flag that is true on devices from every manufacturer but one. Both are set before
 * InitializeComponent loads the XAML.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Windows.Input;
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.ForceUpdate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForceUpdateView : ContentPage
    {
        public ICommand OpenStoreCommand { get; set; }
        public bool OpenStoreButtonVisibility { get; set; } = false;
        public ForceUpdateView()
        {
            // The flag stays false only for this manufacturer, so the store button is shown
            // everywhere else.
            if (DeviceInfo.Manufacturer != "SUNMI")
            {
                OpenStoreButtonVisibility = true;
            }


            OpenStoreCommand = new CustomCommand(() => {
                // Only iOS and Android open a listing. On any other platform the command does
                // nothing.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        Launcher.TryOpenAsync("https://itunes.apple.com/tr/app/velledor/idYOUR_APP_STORE_ID/");
                        break;
                    case Device.Android:
                        Launcher.TryOpenAsync("https://play.google.com/store/apps/details?id=" + AppInfo.PackageName);
                        break;
                }
            });
            InitializeComponent();
        }
    }
}
