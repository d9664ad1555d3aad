/*
 * Runs a tour in progress. It loads the tour through IToursService, shows a one-second countdown
 * to the tour's end date, and lets the user check in at control points by NFC or QR scan. Both
 * read paths end in CheckControlPoint, which matches the read data against TourInfo.ControlPoints
 * and then either asks before re-reading a completed point or saves the tour and opens the read
 * page. A failed NFC read, or a QR scan left open for 30 seconds, skips matching and opens the
 * unread page through GetArrivalTime. Commands are built in the constructor before Init starts
 * loading.
 */
using Akavache;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Modules.Tours;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace ZalleVia.Modules.Tours
{
    public class TourRunningViewModel : BaseViewModel
    {
        private readonly string TourId;
        /// <summary>
        /// Created on the first QR scan and reused afterwards, so its result and disappearing
        /// handlers are attached only once.
        /// </summary>
        private ZXingScannerPage ScanPage;
        /// <summary>
        /// Together with QrScanSession, this decides whether the 30-second scan timeout may still
        /// close the scanner.
        /// </summary>
        private bool IsQrPageSubscribed;
        /// <summary>
        /// Incremented on each scanner push; a timeout acts only if its captured value still equals
        /// this, so a timer from an earlier scan cannot close a later one.
        /// </summary>
        private int QrScanSession;
        /// <summary>
        /// Built once and reused; its BindingContext is replaced each time a completed control
        /// point is matched again.
        /// </summary>
        private NfcRematchPopup NfcRematchPopup;
        private TourInfoDto _tourInfo;
        private TimeSpan _counterDuration;
        private string _counterDurationMinute;
        private string _counterDurationSecond;
        private readonly IToursService Service;
        private readonly INFCManager NFCManager;
        private string QrData { get; set; }

        public TourInfoDto TourInfo
        {
            get { return _tourInfo; }
            set
            {
                SetProperty(ref _tourInfo, value);
            }
        }

        /// <summary>
        /// Splits the value into the two display strings: minutes are the truncated total minutes
        /// and seconds are zero-padded, so 125 seconds gives "2" and "05". A change notification is
        /// raised on every set, even when the value is unchanged.
        /// </summary>
        public TimeSpan CounterDuration
        {
            get => _counterDuration;
            set
            {
                _counterDuration = value;
                CounterDurationMinute = ((int)value.TotalMinutes).ToString();
                CounterDurationSecond = value.Seconds.ToString("D2");
                OnPropertyChanged(nameof(CounterDuration));
            }
        }
        public string CounterDurationMinute
        {
            get => _counterDurationMinute;
            set
            {
                SetProperty(ref _counterDurationMinute, value);
            }
        }
        public string CounterDurationSecond
        {
            get => _counterDurationSecond;
            set
            {
                SetProperty(ref _counterDurationSecond, value);
            }
        }
        public ICommand NfcListenCommand { get; set; }
        public ICommand TourCompleteCommand { get; set; }
        public ICommand ShowTourInfoPopup { get; set; }
        public ICommand ClosePopupCommand { get; set; }
        public ICommand ShowCancelTourCommand { get; set; }
        public ICommand QrScanCommand { get; set; }

        public TourRunningViewModel(Page currentPage, string tourId, IToursService service, INFCManager nfcManager)
            : base(currentPage)
        {
            Service = service;
            NFCManager = nfcManager;
            this.TourId = tourId;
            InitCommands();
            Init();
        }

        /// <summary>
        /// Data that is not an NfcTagWriteDto is ignored; otherwise the tag's DeviceGuid is matched
        /// as the external id and its TagSignature as the NFC code.
        /// </summary>
        private async void OnNFCRead(object data)
        {
            var tag = data as NfcTagWriteDto;
            if (tag != null)
            {
                await LoadData(true, false, () => CheckControlPoint(tag.DeviceGuid, tag.TagSignature));

            }
        }

        /// <summary>
        /// After a failed NFC read, matching is skipped and the unread page opens with the current
        /// time.
        /// </summary>
        private async void OnNfcFail()
        {
            await LoadData(true, false, GetArrivalTime);
        }

        /// <summary>
        /// Runs from the constructor without being awaited; the countdown starts only after loading
        /// finishes, and only if loading left TourInfo set.
        /// </summary>
        public async void Init()
        {
            await LoadData(false, true, GetTourInfo);
            StartTimer();
        }

        public override void InitCommands()
        {
            ClosePopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            // Closes popups and the current modal before pushing the completion page; it is also
            // one of the cancel confirmation popup's actions.
            TourCompleteCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
                await NavigationManager.PopModalAsync();
                await NavigationManager.PushModalAsync(new TourCompletePage(TourId), false);
            });

            ShowCancelTourCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(
                    AppResources.TourRunningViewModel_TuruTerkEtmekIstediginize,
                    AppResources.TourRunningViewModel_TuraDevamEt,
                    AppResources.TourRunningViewModel_TurdanCik,
                    "TourWarningIcon.svg",
                    ClosePopupCommand,
                    TourCompleteCommand,
                    string.Empty,
                    string.Empty,
                    false,
                    false
                );
            });

            ShowTourInfoPopup = new CustomCommand(async () =>
            {
                await ShowInformationPopup("TourRunningInfoIcon.svg", TourInfo.Description);
            });

            NfcListenCommand = new CustomCommand(async () =>
            {
                await NFCManager.StartListeningForRead(OnNFCRead, OnNfcFail);
            });

            QrScanCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
                // Camera permission is checked first and requested only when it is not granted; if
                // the request throws, the exception is logged and the earlier status decides the
                // next step.
                var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

                if (cameraStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }

                if (cameraStatus == PermissionStatus.Granted)
                {
                    // Even with permission granted, a missing camera or missing photo support
                    // shows the settings dialog instead of the scanner.
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await ShowSettingDialog();
                    }
                    else
                    {
                        if (ScanPage == null)
                        {
                            ScanPage = new ZXingScannerPage()
                            {
                                Title = AppResources.NewDeviceViewModel_QrTarama
                            };
                            // Scanning stops at once so that a single result is handled. Then, on
                            // the main thread, the scanner closes, the timeout flag is cleared and
                            // the text is checked as QR data; empty text closes the scanner
                            // without a check.
                            ScanPage.OnScanResult += result =>
                            {
                                ScanPage.IsScanning = false;
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await NavigationManager.PopModalAsync();
                                    QrData = result.Text;
                                    IsQrPageSubscribed = false;
                                    if (!string.IsNullOrEmpty(QrData))
                                        await LoadData(true, false, () => CheckControlPoint(QrData));
                                });
                            };
                            // Closing the scanner by hand also clears the flag, which makes the
                            // pending timeout do nothing.
                            ScanPage.Disappearing += (sender, args) => IsQrPageSubscribed = false;
                        }
                        // Set before pushing the scanner; it stays true only until a result or
                        // closing the scanner clears it.
                        IsQrPageSubscribed = true;
                        var session = ++QrScanSession;
                        await NavigationManager.PushModalAsync(ScanPage, false);
                        // After 30 seconds, if this same scan is still open, the scanner closes
                        // and the flow falls back to the unread path, as for a failed NFC read.
                        // The callback returns false, so the timer fires once.
                        Device.StartTimer(TimeSpan.FromSeconds(30), () =>
                        {
                            if (IsQrPageSubscribed && session == QrScanSession)
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await NavigationManager.PopModalAsync();
                                    OnNfcFail();
                                });
                            }
                            return false;
                        });
                    }
                }
                else
                {
                    await ShowSettingDialog();
                }
            });

            base.InitCommands();
        }

        private async Task ShowSettingDialog()
        {
            // On iOS the popup is delayed half a second and shown on the main thread, with one
            // action opening the app's settings and one closing popups; other platforms get a
            // plain error popup with the same message.
            if (Device.RuntimePlatform == Device.iOS)
            {
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ShowActionPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya,
                        AppResources.ImageGallery_Ayarlar,
                        AppResources.ImageGallery_Vazgec,
                        "InformationIcon.svg",
                        new CustomCommand(() => { AppInfo.ShowSettingsUI(); }),
                        new CustomCommand(async () => { await CurrentPage.Navigation.PopAllPopupCustom(); }),
                        "",
                        "",
                        false,
                        false,
                        "",
                        false,
                        true,
                        false,
                        "InformationIcon.svg"
                    );
                });
            }
            else
            {
                await ShowErrorInformationPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya);
            }
        }

        private void StartTimer()
        {
            if (TourInfo != null)
            {
                // Each tick recomputes the remaining seconds from TourInfo.EndDate instead of
                // decrementing, then shows one second less than that difference. With 90.4 seconds
                // left it shows 89.4, displayed as "1" and "29". Once the end date has passed it
                // shows zero and stops; it also stops when the shown value reaches zero or below.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    var endDate = TourInfo.EndDate;
                    var ts = (endDate - DateTime.Now).TotalSeconds;
                    if (ts < 0)
                    {
                        CounterDuration = new TimeSpan(0);
                        return false;
                    }
                    else
                    {
                        CounterDuration = TimeSpan.FromSeconds(ts - 1);
                        return (CounterDuration.TotalSeconds > 0);
                    }
                });
            }
        }

        public async Task NavigateToReadPage(ControlPointInfoDto controlPoint, bool isQr)
        {
            // The control point is marked with how it was read and saved through the service
            // before any navigation happens.
            controlPoint.IsQr = isQr;
            TourInfo.UpdateControlPoint(controlPoint);
            await Service.SaveTourInfo(TourInfo);

            await CurrentPage.Navigation.PopAllPopupCustom();
            await NavigationManager.PopModalAsync();
            // Waits 750 ms after closing the current modal before pushing the read page; the
            // arrival time passed is taken after this delay.
            await Task.Delay(750);
            await NavigationManager.PushModalAsync(new ControlPointReadPage(TourId, controlPoint.ExternalId, DateTime.Now), false);
        }

        public async Task GetTourInfo()
        {
            ServiceResult<TourInfoDto> result = await Service.GetTourInfo(TourId);

            if (result.Success)
            {
                // Control points without an arrival date come first, then visited ones, newest
                // first. For arrivals at 09:00 and 10:00 plus one unvisited point, the order is
                // unvisited, 10:00, 09:00.
                result.Data.ControlPoints = new MvvmHelpers.ObservableRangeCollection<ControlPointInfoDto>(result.Data.ControlPoints.OrderByDescending(x => !x.ArrivalDate.HasValue).ThenByDescending(x => x.ArrivalDate));
                TourInfo = result.Data;
            }
            else
            {
                // On failure the screen waits half a second, closes the current modal and shows
                // the service's message.
                await Task.Delay(500);
                await NavigationManager.PopModalAsync();
                await ShowErrorInformationPopup(result.Message);
            }
        }

        public async Task CheckControlPoint(string data, string nfcCode = null)
        {
            // A null or empty NFC code means a QR read. QR matches on QrData alone, while NFC
            // needs both ExternalId and NfcCode to match; if several points qualify, the first
            // wins.
            var isQr = String.IsNullOrEmpty(nfcCode);
            ControlPointInfoDto matchedControlPoint = isQr ?
                TourInfo.ControlPoints.FirstOrDefault(x => x.QrData == data) :
                TourInfo.ControlPoints.FirstOrDefault(x => x.ExternalId == data && x.NfcCode == nfcCode);
            if (matchedControlPoint != null)
            {
                // A completed point is not re-read directly; the popup asks first, and its update
                // command carries this match and read type.
                if (matchedControlPoint.IsCompleted)
                {
                    if (NfcRematchPopup == null)
                    {
                        NfcRematchPopup = new NfcRematchPopup();
                    }
                    NfcRematchPopup.BindingContext = new NfcRematchPopupModel()
                    {
                        ClosePopupCommand = ClosePopupCommand,
                        ControlPointUpdateCommand = new CustomCommand(async () =>
                        {
                            await NavigateToReadPage(matchedControlPoint, isQr);
                        })
                    };
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await CurrentPage.Navigation.PushPopupAsync(NfcRematchPopup);
                }
                else
                {
                    await NavigateToReadPage(matchedControlPoint, isQr);
                }
            }
            else
            {
                await ShowErrorInformationPopup(AppResources.ControlPointNotFound);
            }
        }

        /// <summary>
        /// Uses the same close, wait and push sequence as NavigateToReadPage, but matches and saves
        /// no control point; it serves failed NFC reads and QR scan timeouts.
        /// </summary>
        public async Task GetArrivalTime()
        {
            await CurrentPage.Navigation.PopAllPopupCustom();
            await NavigationManager.PopModalAsync();
            await Task.Delay(750);
            await NavigationManager.PushModalAsync(new ControlPointUnreadPage(TourId, DateTime.Now), false);
        }
    }
}
