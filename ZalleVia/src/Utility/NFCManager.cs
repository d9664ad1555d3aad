/*
 * Runs NFC tag writing and reading through Plugin.NFC, showing popups and alerts for each outcome.
 * A caller starts a session with StartListeningForWrite or StartListeningForRead, which checks the
 * NFC module, stores the callbacks and then either shows a listen popup on Android or subscribes
 * at once on other platforms. SubscribeEvents sets the plugin's messages, attaches the handlers,
 * and starts publishing or listening. In write mode a discovered tag gets a JSON payload; in read
 * mode a received tag is parsed back into an NfcTagWriteDto. The callbacks, the current guid and
 * type, and the subscription flag are shared state, reset when CheckNfcModule starts a session and
 * when UnsubscribeEvents ends one.
 */
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Templates.Popups;
using Newtonsoft.Json;
using Plugin.NFC;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Utility
{
    public class NFCManager : INFCManager
    {
        /// <summary>
        /// Set once SubscribeEvents has run, so a repeated call restarts publishing or listening
        /// without attaching the handlers a second time; ClearInternalValues turns it off again.
        /// </summary>
        bool IsEventsAlreadySubscribed;
        /// <summary>
        /// Re-entry guards for the async void plugin handlers: an event that arrives while the same
        /// handler is still awaiting is dropped, and each flag is released after that handler's
        /// try/catch.
        /// </summary>
        bool IsTagDiscoveredRunning;
        bool IsMessagePublishedRunning;
        bool IsMessageReceivedRunning;
        // Counts the listening sessions; ClearInternalValues ends one, so a read's time-out sees whether its session is still open.
        int ListeningSession;

        /// <summary>
        /// Session callbacks: CheckNfcModule clears all of them before a Start method assigns its
        /// own, so a session has either OnRead or OnWrite, never both.
        /// </summary>
        Action<object> OnRead;
        Action OnFail;
        Action<string> OnWrite;
        /// <summary>
        /// Written into the tag payload in write mode.
        /// </summary>
        string CurrentGuid { get; set; }
        TagType CurrentType { get; set; }

        NfcInformationPopup NfcErrorPopup { get; set; }
        NfcInformationPopup NfcListenPopup { get; set; }
        NfcInformationPopup NfcSuccessPopup { get; set; }
        InformationPopup NfcSystemErrorPopup { get; set; }

        public ICommand NfcCancelCommand { get; set; }
        public ICommand ClosePopupCommand { get; set; }
        ICommand NfcListenCommand { get; set; }

        public NFCManager()
        {
            // OnFail is invoked before unsubscribing because UnsubscribeEvents clears it; only
            // then are the popups closed.
            NfcCancelCommand = new CustomCommand(async () =>
            {
                OnFail?.Invoke();
                await UnsubscribeEvents();
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });

            // OnFail is still set when it is invoked here, since ShowNfcListenPopup does not clear
            // it.
            NfcListenCommand = new CustomCommand(async () =>
            {
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
                await ShowNfcListenPopup();
                OnFail?.Invoke();
            });

            ClosePopupCommand = new CustomCommand(async () =>
            {
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });
        }

        // uygulama açıkken cihaza tagret varken bölüm verisi yazmak için kullanılan method
        public async Task StartListeningForWrite(string guid, TagType type, Action<string> onWrite, Action onFail = null)
        {
            // CheckNfcModule wipes earlier state, so the new callbacks must be stored after it
            // returns true; on false the user has already seen an alert and nothing is stored.
            if (await CheckNfcModule())
            {
                OnWrite = onWrite;
                OnFail = onFail;
                CurrentGuid = guid;
                CurrentType = type;
                await ShowNfcListenPopup();
            }
        }

        // uygulama açıkken cihaza tagret varken okumak için kullanılan method onRead ile etikette ki bölüm datası okunur. 
        public async Task StartListeningForRead(Action<object> onRead, Action onFail = null)
        {
            if (await CheckNfcModule())
            {
                OnRead = onRead;
                OnFail = onFail;
                await ShowNfcListenPopup();
            }
        }

        async Task SubscribeEvents()
        {
            // Handlers are attached only on the first call of a session, and which message handler
            // is attached depends on the callback that is set at that moment.
            if (!IsEventsAlreadySubscribed)
            {
                CrossNFC.Current.SetConfiguration(new NfcConfiguration
                {
                    DefaultLanguageCode = "tr",
                    Messages = new UserDefinedMessages
                    {
                        NFCWritingNotSupported = AppResources.NfcManager_NfcEtiketiYazmaBu,
                        NFCDialogAlertMessage = AppResources.NfcManager_CihaziniziNfcEtiketineYaklastirin,
                        NFCErrorRead = AppResources.NfcManager_OkumaHatasiLutfenTekrar,
                        NFCErrorEmptyTag = AppResources.NfcManager_EtiketBos,
                        NFCErrorReadOnlyTag = AppResources.NfcManager_BuEtiketYazilabilirDegil,
                        NFCErrorCapacityTag = AppResources.NfcManager_BuEtiketinKapasitesiCok,
                        NFCErrorMissingTag = AppResources.NfcManager_EtiketBulunamadi,
                        NFCErrorMissingTagInfo = AppResources.NfcManager_EtiketeYazilacakBilgiBulunamadi,
                        NFCErrorNotSupportedTag = AppResources.NfcManager_BuEtiketDesteklenmiyor,
                        NFCErrorNotCompliantTag = AppResources.NfcManager_BuEtiketNdefUyumlu,
                        NFCErrorWrite = AppResources.NfcManager_EtiketeYazilacakBilgiBulunamadi,
                        NFCSuccessRead = AppResources.NfcManager_EtiketBasariylaOkundu,
                        NFCSuccessWrite = AppResources.NfcManager_EtiketBasariylaYazildi,
                        NFCSuccessClear = AppResources.NfcManager_EtiketBasariylaSilindi
                    }
                });
                CrossNFC.Current.OnNfcStatusChanged += Current_OnNfcStatusChanged;
                CrossNFC.Current.OnTagDiscovered += Current_OnTagDiscovered;

                // The reading-session-cancelled event is raised only on iOS.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    CrossNFC.Current.OniOSReadingSessionCancelled += CurrentOnOniOSReadingSessionCancelled;
                }

                if (OnWrite != null)
                {
                    CrossNFC.Current.OnMessagePublished += Current_OnMessagePublished;
                }

                if (OnRead != null)
                {
                    CrossNFC.Current.OnMessageReceived += Current_OnMessageReceived;
                }
            }

            // Write mode starts publishing; read mode starts listening and arms a time-out.
            if (OnWrite != null)
            {
                await Publish();
            }

            if (OnRead != null)
            {
                await BeginListening();
                // Example: if ListeningSession is 3 here and the user cancels, ClearInternalValues
                // raises it to 4, so when the 58-second timer fires the check fails and nothing
                // happens; if it is still 3 and the session is still subscribed, the read is
                // cancelled as timed out.
                var session = ListeningSession;
                Device.StartTimer(TimeSpan.FromSeconds(58), () =>
                {
                    if (IsEventsAlreadySubscribed && session == ListeningSession)
                    {
                        // OnFail is copied before the cancel command runs, because that command's
                        // unsubscribe clears the field.
                        var onFail = OnFail;
                        NfcCancelCommand.Execute(null);
                        onFail?.Invoke();
                    }
                    // Returning false makes the timer fire only once.
                    return false;
                });
            }

            IsEventsAlreadySubscribed = true;
        }

        async void CurrentOnOniOSReadingSessionCancelled(object sender, EventArgs e)
        {
            // A cancellation that arrives after the session has already ended does nothing.
            if (IsEventsAlreadySubscribed)
            {
                await UnsubscribeEvents();
            }
        }

        async Task UnsubscribeEvents()
        {
            // State is cleared first, so a pending time-out or a late handler sees the session as
            // ended.
            ClearInternalValues();
            // Removing a handler that was never added is allowed for events, so both message
            // handlers are removed whichever mode was active.
            CrossNFC.Current.OnNfcStatusChanged -= Current_OnNfcStatusChanged;
            CrossNFC.Current.OnTagDiscovered -= Current_OnTagDiscovered;
            CrossNFC.Current.OnMessagePublished -= Current_OnMessagePublished;
            CrossNFC.Current.OnMessageReceived -= Current_OnMessageReceived;
            await StopListening();
        }

        async void Current_OnNfcStatusChanged(bool isEnabled)
        {
            await ShowAlert(isEnabled ? AppResources.NfcManager_NfcEtkinlestirildi : AppResources.NfcManager_NfcDevreDisiBirakildi);
        }

        async void Current_OnTagDiscovered(ITagInfo tagInfo, bool format)
        {
            // This check runs before the re-entry guard, so on a device without tag writing every
            // discovery shows the alert.
            if (!CrossNFC.Current.IsWritingTagSupported)
            {
                await ShowAlert(AppResources.NfcManager_BuCihazdaEtiketYazma);
                return;
            }
            // The guard is set before the three-second wait, so tags discovered during the wait
            // are ignored.
            if (IsTagDiscoveredRunning) return;
            IsTagDiscoveredRunning = true;
            try
            {
                await Task.Delay(3000);

                // Example: CurrentGuid "abc" with a CurrentType whose enum value is 2 gives a JSON
                // object with DeviceGuid "abc" and Type 2.
                var json = JsonConvert.SerializeObject(new NfcTagWriteDto
                {
                    DeviceGuid = CurrentGuid,
                    Type = (int)CurrentType
                });

                var record = new NFCNdefRecord
                {
                    TypeFormat = NFCNdefTypeFormat.WellKnown,
                    Payload = NFCUtils.EncodeToByteArray(json)
                };

                // Any existing records on the tag info are replaced by this single record.
                tagInfo.Records = new[] { record };

                // The plugin's format flag chooses between clearing the tag and publishing the new
                // record.
                if (format)
                    CrossNFC.Current.ClearMessage(tagInfo);
                else
                    CrossNFC.Current.PublishMessage(tagInfo, false);
            }
            catch (Exception)
            {
                NfcCancelCommand.Execute(null);
                await ShowNfcSystemErrorDialog();
            }
            IsTagDiscoveredRunning = false;
        }

        async void Current_OnMessagePublished(ITagInfo tagInfo)
        {
            if (IsMessagePublishedRunning) return;
            IsMessagePublishedRunning = true;
            try
            {
                // Publishing stops after the first result, so a session writes at most one tag.
                CrossNFC.Current.StopPublishing();
                // An empty tag after publishing is reported as a completed format, and OnWrite is
                // not called.
                if (tagInfo.IsEmpty)
                {
                    await ShowAlert(AppResources.NfcManager_FormatlamaIslemiBasariylaGerceklestirildi);
                }
                else if (string.IsNullOrEmpty(tagInfo.SerialNumber))
                {
                    // Without a serial number the write counts as failed and OnWrite is not
                    // called.
                    await ShowNfcErrorPopup();
                }
                else
                {
                    // The tag's serial number is handed to the caller as the result of the write.
                    OnWrite?.Invoke(tagInfo.SerialNumber);
                    await ShowNfcSuccessPopup();
                }
            }
            catch (Exception)
            {
                NfcCancelCommand.Execute(null);
                await ShowNfcSystemErrorDialog();
            }
            IsMessagePublishedRunning = false;
        }

        public async void Current_OnMessageReceived(ITagInfo tagInfo)
        {
            // These checks run before the re-entry guard, so each such tag shows its alert even
            // while another read is being handled.
            if (tagInfo == null)
            {
                await ShowAlert(AppResources.NfcManager_EtiketBulunamadi);
                return;
            }
            if (!tagInfo.IsSupported)
            {
                await ShowAlert(AppResources.NfcManager_DesteklenmeyenEtiket);
                return;
            }
            if (tagInfo.IsEmpty)
            {
                await ShowAlert(AppResources.NfcManager_NfcEtiketiBosTanimlanmis);
                return;
            }

            if (IsMessageReceivedRunning) return;
            IsMessageReceivedRunning = true;

            try
            {
                // Only the first record is read; an empty Records array throws and ends up in the
                // catch.
                var record = tagInfo.Records[0];
                var messageRaw = System.Text.Encoding.UTF8.GetString(record.Payload);
                // Everything before the first '{' is dropped, so only the JSON object is parsed;
                // for a payload such as "xx{...}" parsing starts at index 2, and a payload with no
                // '{' makes IndexOf return -1, which Substring rejects by throwing into the catch.
                var tagData = JsonConvert.DeserializeObject<NfcTagWriteDto>(messageRaw.Substring(messageRaw.IndexOf('{')));
                if (tagData != null)
                    tagData.TagSignature = tagInfo.SerialNumber;

                OnRead?.Invoke(tagData);

                // iOS ends the session after one read; on Android listening continues until cancel
                // or the time-out.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await UnsubscribeEvents();

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                NfcCancelCommand.Execute(null);
                await ShowAlert(AppResources.NfcManager_GecersizEtiketVerisi);
            }
            IsMessageReceivedRunning = false;
        }

        async Task<bool> CheckNfcModule()
        {
            if (!CrossNFC.Current.IsAvailable)
            {
                await ShowAlert(AppResources.NfcManager_CihazinizNfcDesteklemiyor);
                return false;
            }

            if (!CrossNFC.Current.IsEnabled)
            {
                await ShowAlert(AppResources.NfcManager_DevamEdebilmekIcinLutfen);
                return false;
            }

            // Leftover callbacks and flags from an earlier session are cleared, and the session
            // counter moves on.
            ClearInternalValues();
            return true;
        }

        async Task BeginListening()
        {
            // If the plugin throws, the popups are closed and the system error dialog is shown
            // instead of letting the exception escape.
            try
            {
                CrossNFC.Current.StartListening();
            }
            catch (Exception)
            {
                await RgPluginExtensionsHelper.PopAllPopupCustom(true);
                await ShowNfcSystemErrorDialog();
            }
        }

        async Task StopListening()
        {
            try
            {
                CrossNFC.Current.StopListening();
            }
            catch (Exception)
            {
                await RgPluginExtensionsHelper.PopAllPopupCustom(true);
                await ShowNfcSystemErrorDialog();
            }
        }

        async Task Publish()
        {
            try
            {
                // On platforms other than iOS listening is started before publishing.
                if (Device.RuntimePlatform != Device.iOS)
                {
                    CrossNFC.Current.StartListening();
                }

                CrossNFC.Current.StartPublishing(false);
            }
            catch (Exception)
            {
                await RgPluginExtensionsHelper.PopAllPopupCustom(true);
                await ShowNfcSystemErrorDialog();
            }
        }

        async Task ShowAlert(string message, string title = null)
        {
            // A message containing this text is not shown.
            if (!message.Contains("The page has been pushed already"))
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, AppResources.NfcManager_Kapat);
            }
        }

        async Task ShowNfcListenPopup()
        {
            // On Android the popup receives SubscribeEvents and UnsubscribeEvents as delegates;
            // other platforms subscribe right away with no popup.
            if (Device.RuntimePlatform == Device.Android)
            {
                NfcListenPopup = new NfcInformationPopup
                {
                    Header = AppResources.NfcManager_EslesmeyeHazir,
                    Description = AppResources.NfcManager_PairInfo,
                    ButtonText = AppResources.NfcManager_Iptal,
                    Command = NfcCancelCommand,
                    Subscribe = SubscribeEvents,
                    Unsubscribe = UnsubscribeEvents,
                    HasAnimation = true
                };
                // Any open popups are closed first so only the listen popup remains.
                await RgPluginExtensionsHelper.PopAllPopupCustom(true);
                await NavigationManager.GetCurrentPage().Navigation.PushPopupAsync(NfcListenPopup);
            }
            else
            {
                await SubscribeEvents();
            }
        }

        async Task ShowNfcSuccessPopup()
        {
            // The success popup's button only closes popups.
            NfcSuccessPopup = new NfcInformationPopup
            {
                Header = AppResources.NfcManager_EslesmeBasarili,
                Description = AppResources.NfcManager_NfcEtiketiBasariylaEslestirildi,
                HasAnimation = false,
                SvgName = "NfcSuccess.svg",
                Command = ClosePopupCommand
            };
            await RgPluginExtensionsHelper.PopAllPopupCustom(true);
            await NavigationManager.GetCurrentPage().Navigation.PushPopupAsync(NfcSuccessPopup);
        }

        async Task ShowNfcErrorPopup()
        {
            NfcErrorPopup = new NfcInformationPopup
            {
                Header = AppResources.NfcManager_EslesmeYapilamadi,
                SvgName = "NfcError.svg",
                Description = AppResources.NfcManager_NfcEtiketiEslestirilemedi,
                Command = ClosePopupCommand
            };
            await RgPluginExtensionsHelper.PopAllPopupCustom(true);
            await NavigationManager.GetCurrentPage().Navigation.PushPopupAsync(NfcErrorPopup);
        }

        async Task ShowNfcSystemErrorDialog()
        {
            // The dialog is shown only on Android; other platforms get nothing from this method.
            if (Device.RuntimePlatform == Device.Android)
            {
                // After a half-second wait the popup is built and pushed on the main thread.
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    NfcSystemErrorPopup = new InformationPopup
                    {
                        SvgName = "warning.svg",
                        IsHeaderVisible = true,
                        Header = AppResources.NfcManager_EslestirmeTamamlanamadi,
                        Message = AppResources.NfcManager_NotMatched,
                        ButtonText = AppResources.ImageGallery_Tamam,
                    };
                    await RgPluginExtensionsHelper.PopAllPopupCustom(true);
                    await PopupNavigation.Instance.PushAsync(NfcSystemErrorPopup);
                });
            }
        }

        /// <summary>
        /// Ends the current session: drops the callbacks and tag values, marks events as
        /// unsubscribed and advances the session counter.
        /// </summary>
        void ClearInternalValues()
        {
            OnRead = null;
            OnFail = null;
            OnWrite = null;
            CurrentGuid = null;
            // TagType.None marks that no write is pending.
            CurrentType = TagType.None;
            IsEventsAlreadySubscribed = false;
            ListeningSession++;
        }
    }
}
