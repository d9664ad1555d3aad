/*
 * Static wrapper around the Plugin.NFC singleton that starts and stops tag listening, starts
 * publishing, mirrors the listening state and shows alert dialogs on the main page. Each plugin
 * call is wrapped so that an exception becomes an alert with its message instead of propagating.
 * The two Current_ methods take a status flag and can be attached as status-change handlers, and
 * IsEventsAlreadySubscribed is a shared flag callers can use to track whether that was done.
 * ConfigureMessages sets the plugin's language code and Turkish user-facing texts.
 */
using Plugin.NFC;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    public static class NFCHelper
    {
        /// <summary>
        /// Only Current_OnTagListeningStatusChanged updates this here, so it holds the last
        /// listening status reported to that handler.
        /// </summary>
        public static bool IsListening { get; set; }

        public static bool IsEventsAlreadySubscribed = false;


        /// <summary>
        /// It is async void so it fits an event-handler signature, and the alert says whether NFC
        /// was enabled or disabled.
        /// </summary>
        public static async void Current_OnNfcStatusChanged(bool isEnabled)
        {
            await ShowAlert("NFC " + (isEnabled ? "etkinleştirildi" : "devre dışı bırakıldı."));
        }

        public static void Current_OnTagListeningStatusChanged(bool isListening)
        {
            IsListening = isListening;
        }

        public static async Task BeginListening()
        {
            try
            {
                CrossNFC.Current.StartListening();
            }
            catch (System.Exception ex)
            {
                await ShowAlert(ex.Message);
            }
        }

        public static async Task StopListening()
        {
            try
            {
                CrossNFC.Current.StopListening();
            }
            catch (System.Exception ex)
            {
                await ShowAlert(ex.Message);
            }
        }

        public static async Task Publish()
        {

            // On platforms other than iOS, listening is started before publishing; on iOS
            // StartPublishing is called directly.
            if (Device.RuntimePlatform != Device.iOS)
            {
                await BeginListening();
            }

            try
            {
                CrossNFC.Current.StartPublishing(false);
            }
            catch (System.Exception ex)
            {
                await ShowAlert(ex.Message);
            }
        }

        /// <summary>
        /// Shows a dialog on Application.Current.MainPage with a single dismiss button, and the
        /// title defaults to null.
        /// </summary>
        public static async Task ShowAlert(string message, string title = null)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, "Kapat");
        }


        public static void ConfigureMessages()
        {
            CrossNFC.Current.SetConfiguration(
            new Plugin.NFC.NfcConfiguration
            {
                DefaultLanguageCode = "tr",
                Messages = new Plugin.NFC.UserDefinedMessages
                {
                    NFCWritingNotSupported = "NFC etiketi yazma bu cihazda desteklenmiyor.",
                    NFCDialogAlertMessage = "Cihazınızı NFC etiketine yaklaştırın.",
                    NFCErrorRead = "Okuma hatası. Lütfen tekrar deneyin.",
                    NFCErrorEmptyTag = "Etiket boş.",
                    NFCErrorReadOnlyTag = "Bu etiket yazılabilir değil.",
                    NFCErrorCapacityTag = "Bu etiketin kapasitesi çok düşük.",
                    NFCErrorMissingTag = "Etiket bulunamadı.",
                    NFCErrorMissingTagInfo = "Etikete yazılacak bilgi bulunamadı.",
                    NFCErrorNotSupportedTag = "Bu etiket desteklenmiyor.",
                    NFCErrorNotCompliantTag = "Bu etiket NDEF uyumlu değil.",
                    NFCErrorWrite = "Etikete yazılacak bilgi bulunamadı.",
                    NFCSuccessRead = "Etiket başarıyla okundu.",
                    NFCSuccessWrite = "Etiket başarıyla yazıldı.",
                    NFCSuccessClear = "Etiket başarıyla silindi."
                },
            });

        }
    }
}
