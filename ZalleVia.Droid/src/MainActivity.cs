/*
 * Hosts the Forms app on Android. OnCreate sets up the plugins and Forms, stores screen metrics in
 * App, registers the platform implementations of the shared service interfaces, requests the
 * reCAPTCHA client, starts the payment SDK on the SUNMI P2-EU, loads App and then handles any
 * notification in the launching intent. OnNewIntent sends later taps down the same path. A tapped
 * notification's param waits in pendingNotificationParam until a polling timer sees
 * App.CanPushNotificationNavigate set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Autofac;
using Sunmi.Paylib;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Google.Android.Recaptcha;
using ZalleVia.DS;
using ZalleVia.Droid.DS;
using ZalleVia.Droid.PayImplementations;
using ZalleVia.IOC;
using ZalleVia.Utility;

namespace ZalleVia.Droid
{
    /// <summary>
    /// The app's one activity, started by SplashActivity (and again, with a new intent, when a
    /// notification is tapped while it runs).
    /// </summary>
    [Activity(Theme = "@style/MainTheme", LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Read by ReCaptchaService; null until Google hands the client over.
        /// </summary>
        public IRecaptchaTasksClient ReCaptchaClient { get; private set; }

        /// <summary>
        /// Latest tapped param not yet handed over; it is non-null exactly while a timer is
        /// polling, so a second tap only replaces it.
        /// </summary>
        string pendingNotificationParam;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Rg.Plugins.Popup.Popup.Init(this);
            Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            Acr.UserDialogs.UserDialogs.Init(this);

            // Read after Forms.Init, which supplies Device.Info, and before LoadApplication, so
            // App sees the values.
            App.DeviceDensity = Device.Info.ScalingFactor;
            App.DeviceWidth = Device.Info.ScaledScreenSize.Width;
            App.DeviceHeight = Device.Info.ScaledScreenSize.Height;

            // Registered before LoadApplication so shared code can resolve these through
            // DependencyService; CheckCardCallback gets its IPayService from here.
            DependencyService.Register<IHttpMessageHandlerService, NativeHttpHandler>();
            DependencyService.Register<IPrinterBluetooth, PrinterBluetoothAndroid>();
            DependencyService.Register<IPayService, PayService>();
            DependencyService.Register<IStatusBarStyleManager, StatusBarStyleManager>();
            DependencyService.Register<IForceKeyboardService, ForceKeyboardService>();
            DependencyService.Register<IKeyboardSizeService, KeyboardSizeService>();
            DependencyService.Register<ILanguageService, LanguageService>();
            DependencyService.Register<ISystemService, SystemService>();
            DependencyService.Register<IReCaptchaService, ReCaptchaService>();
            DependencyService.Register<IPackageManagerService, PackageManagerService>();
            DependencyService.Register<IFacebookSdkService, FacebookSdkService>();
            DependencyService.Register<IAdjustService, AdjustService>();
            DependencyService.Register<IGAService, FirebaseService>();

            // Asynchronous: ReCaptchaClient stays null until the success listener runs, and stays
            // null if the request fails, since no failure listener is attached.
            Recaptcha.GetTasksClient(Application, GetString(Resource.String.recaptcha_site_key))
                .AddOnSuccessListener(new OnSuccessListener(client => ReCaptchaClient = client.JavaCast<IRecaptchaTasksClient>()));

            // The card reader is the SUNMI P2-EU's, the terminal the app takes card payments on.
            if (DeviceInfo.Manufacturer == "SUNMI" && DeviceInfo.Model == "P2-EU")
                SunmiPayKernel.Instance.InitPaySDK(this, new ConnectCallback());

            LoadApplication(new App());

            NavigateToNotification(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            NavigateToNotification(intent);
        }

        /// <summary>
        /// A tapped notification's param (the pages to open) is handed over once the app allows it,
        /// that is once the dashboard has loaded; a later tap replaces one still waiting.
        /// </summary>
        void NavigateToNotification(Intent intent)
        {
            var param = intent?.GetStringExtra("param");
            if (string.IsNullOrEmpty(param))
                return;

            // An earlier tap's timer is still polling, so overwriting the param is enough: the
            // newest tap wins and only one timer runs.
            bool waiting = pendingNotificationParam != null;
            pendingNotificationParam = param;
            if (waiting)
                return;

            // Ticks every 500 ms; returning true keeps the timer going and false stops it.
            // Example: if navigation becomes allowed at 1.2 s, the 1.5 s tick navigates.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (!App.CanPushNotificationNavigate)
                    return true;

                // Cleared before Navigate, so a tap that arrives during navigation starts a new
                // timer instead of being lost.
                var notificationParam = pendingNotificationParam;
                pendingNotificationParam = null;
                AppContainer.Instance.Resolve<IPushNotificationNavigationManager>().Navigate(notificationParam);
                return false;
            });
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnBackPressed()
        {
            // An open Rg popup takes the back press; the activity's own back handling runs only
            // when no popup is shown.
            Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
