// Stand-in for the Android head's dependency services (ZalleVia.Droid/src/DS): the host side of
// the app's platform interfaces, and the feed that hands a person's input to the device stand-ins.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZalleVia.DS;
using ZalleVia.Modules.Login.Models;

namespace ZalleVia.Host
{
    public static class HostServices
    {
        public const string FeedHelp = "nfc TAGID [TEXT] (hold a tag to the phone), qr TEXT (show a code to the camera), photo PATH|cancel (answer the camera or gallery), card [NUMBER [MM/YY [HOLDER]]] (hold a card to the terminal's reader)";
        static readonly System.Collections.Generic.Dictionary<string, Plugin.NFC.TagInfo> tags = new System.Collections.Generic.Dictionary<string, Plugin.NFC.TagInfo>();

        public static void Register()
        {
            DependencyService.RegisterSingleton<Xamarin.Forms.Internals.ISystemResourcesProvider>(new HostSystemResources());
            DependencyService.Register<IHttpMessageHandlerService, HttpMessageHandlerService>();
            DependencyService.Register<ILanguageService, LanguageService>();
            DependencyService.Register<ISystemService, SystemService>();
            DependencyService.Register<IForceKeyboardService, KeyboardService>();
            DependencyService.Register<IKeyboardSizeService, KeyboardService>();
            DependencyService.Register<IStatusBarStyleManager, StatusBarStyleManager>();
            DependencyService.Register<IAnimationsChecker, AnimationsChecker>();
            DependencyService.Register<IPackageManagerService, PackageManagerService>();
            DependencyService.Register<IPrinterBluetooth, PrinterBluetooth>();
            DependencyService.Register<IPayService, PayService>();
            DependencyService.Register<IFacebookSdkService, Analytics>();
            DependencyService.Register<IAdjustService, Analytics>();
            DependencyService.Register<IGAService, Analytics>();
            DependencyService.Register<IReCaptchaService, ReCaptchaService>();
            // The phone's settings allow the app the camera (on Android the QR pages only check it).
            Xamarin.Essentials.Permissions.SetStatus<Xamarin.Essentials.Permissions.Camera>(Xamarin.Essentials.PermissionStatus.Granted);
        }

        /// <summary>Hands a person's input to a device stand-in; false when the verb is no device's.</summary>
        public static bool Feed(string verb, string value)
        {
            switch (verb)
            {
                case "nfc":
                    // The same tag keeps what was written to it, as a real one would.
                    var parts = value.Split(new[] { ' ' }, 2);
                    if (!tags.TryGetValue(parts[0], out var tag))
                        tags[parts[0]] = tag = new Plugin.NFC.TagInfo(parts[0], parts.Length > 1
                            ? new[] { new Plugin.NFC.NFCNdefRecord { TypeFormat = Plugin.NFC.NFCNdefTypeFormat.WellKnown, Payload = new byte[] { 2, (byte)'e', (byte)'n' }.Concat(Encoding.UTF8.GetBytes(parts[1])).ToArray() } }
                            : new Plugin.NFC.NFCNdefRecord[0]);
                    ((Plugin.NFC.NFCImplementation)Plugin.NFC.CrossNFC.Current).PresentTag(tag);
                    return true;
                case "qr":
                    var scanner = Application.Current.MainPage.Navigation.ModalStack.Concat(Application.Current.MainPage.Navigation.NavigationStack)
                        .OfType<ZXing.Net.Mobile.Forms.ZXingScannerPage>().LastOrDefault();
                    if (scanner == null) throw new InvalidOperationException("no camera is open");
                    scanner.RaiseScanResult(new ZXing.Result(value, null, null, ZXing.BarcodeFormat.QR_CODE));
                    return true;
                case "card":
                    // What the reader reads off the card, as the terminal's callback hands it on; no number is a card it could not read.
                    if (!PayService.Reading) throw new InvalidOperationException("no card is being read");
                    PayService.Reading = false;
                    var card = value.Split(new[] { ' ' }, 3);
                    ZalleVia.Utility.Event.Send(ZalleVia.Utility.EventType.PaymentViewCreditCardRead, new ZalleVia.Modules.Debit.CompensationDto.CreditCardDto
                        { CardNumber = card[0], ExpireDate = card.ElementAtOrDefault(1), CardHolderName = card.ElementAtOrDefault(2) });
                    return true;
                case "photo":
                    ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).Answer(value == "cancel" ? null : Path.GetFullPath(value));
                    return true;
                default:
                    return false;
            }
        }

        sealed class HttpMessageHandlerService : IHttpMessageHandlerService
        {
            public object GetNativeHttpMessageHandler() => new HostHttpHandler { InnerHandler = new HttpClientHandler() };
        }

        /// <summary>The device's language, as Android's locale gives it: the setting ZALLEVIA_LANGUAGE, else Turkish.</summary>
        public static string DeviceLanguage = Environment.GetEnvironmentVariable("ZALLEVIA_LANGUAGE") ?? "tr-TR";

        /// <summary>What Android does for the app's process: its cultures follow the device language.</summary>
        public static void ApplyDeviceLanguage()
        {
            var culture = new System.Globalization.CultureInfo(DeviceLanguage);
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.CurrentUICulture = culture;
        }

        sealed class LanguageService : ILanguageService
        {
            public string GetDeviceLanguage() => DeviceLanguage;
        }

        sealed class SystemService : ISystemService
        {
            // Android's id is per device and signing key; here it is per machine and user.
            public string GetDeviceId()
            {
                using (var sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName)), 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }

        sealed class KeyboardService : IForceKeyboardService, IKeyboardSizeService
        {
            public void DismissKeyboard() { }
            public (int, int) GetKeyboardHeightAndY() => (0, 0);
        }

        sealed class StatusBarStyleManager : IStatusBarStyleManager
        {
            public void UpdateStatusBarTheme(bool isLight) { }
        }

        sealed class AnimationsChecker : IAnimationsChecker
        {
            public bool AreAnimationsEnabled => true;
        }

        sealed class PackageManagerService : IPackageManagerService
        {
            // No other applications are installed beside the host.
            public OtherApplicationsOnDeviceDto GetInstalledPackages(string sourceApplicationName) =>
                new OtherApplicationsOnDeviceDto
                {
                    OtherApplications = new System.Collections.Generic.List<OtherApplication>(),
                    SourceApplicationName = sourceApplicationName,
                    LastSavedPackages = new System.Collections.Generic.List<string>(),
                };
        }

        sealed class PrinterBluetooth : IPrinterBluetooth
        {
            // The receipt printer: what is printed goes to the file the setting ZALLEVIA_PRINTER names;
            // without that setting no printer is paired.
            static string PrinterFile => Environment.GetEnvironmentVariable("ZALLEVIA_PRINTER");
            public bool IsPrintableDevice() => !string.IsNullOrEmpty(PrinterFile);
            public void PrintViaBluetooth(byte[] data) => File.WriteAllBytes(PrinterFile, data);
        }

        sealed class PayService : IPayService
        {
            // The card reader of the SUNMI P2-EU: Read waits for the person's card (the command "card"), CancelRead stops waiting.
            public static bool Reading;
            public void Read() => Reading = true;
            public void CancelRead() => Reading = false;
        }

        sealed class ReCaptchaService : IReCaptchaService
        {
            // The person at the console passes the "I am not a robot" check; a fresh token goes with the request.
            public Task<string> Verify() => Task.FromResult(Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)));
        }

        sealed class Analytics : IFacebookSdkService, IAdjustService, IGAService
        {
            public void TrackAppEvent(string eventName) { }
            public void Track_App_Event(string category, string eventToTrack) { }
            public void Track_App_Exception(string message, bool isFatal) { }
            public void Track_App_Page(string page) { }
        }
    }
}
