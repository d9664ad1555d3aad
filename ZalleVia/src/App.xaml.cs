using Autofac;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.IOC;
using ZalleVia.Modules;
using ZalleVia.Modules.Notification;
using ZalleVia.Utility;

namespace ZalleVia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Pixels per dp and the screen size in dp; the platform head sets them before it creates
        /// the App.
        /// </summary>
        public static double DeviceDensity { get; set; }
        public static double DeviceWidth { get; set; }
        public static double DeviceHeight { get; set; }

        /// <summary>
        /// Cleared while the main page is being set up, set again once the dashboard is shown.
        /// </summary>
        public static bool CanPushNotificationNavigate { get; set; }

        public App()
        {
            InitializeComponent();
            AppContainer.Init();
            // Set at once: the startup page's view model already queues the page that follows it
            // (Login, or the main page once the sites are loaded).
            MainPage = new AppStartupPage();
        }

        /// <summary>
        /// Registers this device's push token for the signed-in user without waiting, as the
        /// startup page does.
        /// </summary>
        public static void SaveNotificationToken()
        {
            Task.Run(() => AppContainer.Instance.Resolve<INotificationTokenService>().SaveNotificationToken(null));
        }
    }
}
