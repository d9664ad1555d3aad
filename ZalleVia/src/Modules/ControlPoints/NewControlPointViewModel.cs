/*
 * Drives the screen for creating or editing a control point: the constructor chosen sets create or
 * update mode, and Init builds the commands and, in update mode, loads the stored record through
 * the service. The NFC and QR pairing commands fill ControlPoint's tag fields from a tag write or
 * a camera scan. When a match already exists, they first ask for confirmation. Save checks
 * ControlPoint, calls FillPostValues and sends it to the create or update call on the service. If
 * a create comes back with a "confirm" action, it can be sent again through ForceCreateCommand
 * with IsForceCreate set. A successful save, update or delete returns to the root and pushes a new
 * ControlPointsPage.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Audit;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Utility;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using ZXing.QrCode;

namespace ZalleVia.Modules.ControlPoints
{
    public class NewControlPointViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on the first QR scan and then kept, so later scans reuse the same page and its
        /// single OnScanResult handler instead of adding another.
        /// </summary>
        ZXingScannerPage ScanPage;

        private string _title;
        private ControlPointDetailDto _controlPoint;
        private bool isNfcMatchFail;
        private readonly IControlPointsService Service;
        private readonly INFCManager NFCManager;

        /// <summary>
        /// Set only by the constructor that takes controlPointId. It decides whether Init loads the
        /// record and whether SaveCommand updates or creates.
        /// </summary>
        public bool IsUpdate { get; set; }
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public ControlPointDetailDto ControlPoint
        {
            get => _controlPoint;
            set
            {
                _controlPoint = value;
                OnPropertyChanged(nameof(ControlPoint));
            }
        }

        public bool IsNfcMatchFail
        {
            get => isNfcMatchFail;
            set
            {
                isNfcMatchFail = value;
                OnPropertyChanged(nameof(IsNfcMatchFail));
            }
        }

        public ICommand NfcPairCommand { get; set; }
        public ICommand NFCListenCommand { get; set; }
        public ICommand QrPairCommand { get; set; }
        public ICommand QrScanCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand ForceCreateCommand { get; set; }
        public ICommand ShowDeleteCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand HideNfcMatchWarningCommand { get; set; }



        /// <summary>
        /// Create mode: a new GUID string becomes ExternalId right away, so NFC pairing has an id
        /// to write to a tag before the record is saved.
        /// </summary>
        public NewControlPointViewModel(Xamarin.Forms.Page currentPage, IControlPointsService service, INFCManager nfcManager) : base(currentPage)
        {
            Service = service;
            NFCManager = nfcManager;
            Title = AppResources.NewControlPointViewModel_YeniKontrolNoktasi;
            ControlPoint = new ControlPointDetailDto() { ExternalId= Guid.NewGuid().ToString()};
            Init();
        }

        /// <summary>
        /// Update mode: ControlPoint starts as a shell that holds only the id, and Init replaces it
        /// with the loaded record. Title stays unset until GetControlPoint sets it to the loaded
        /// name.
        /// </summary>
        public NewControlPointViewModel(Xamarin.Forms.Page currentPage, IControlPointsService service, INFCManager nfcManager, string controlPointId) : base(currentPage)
        {
            Service = service;
            NFCManager = nfcManager;
            IsUpdate = true;
            ControlPoint = new ControlPointDetailDto() { ExternalId = controlPointId };
            Init();
        }

        /// <summary>
        /// Both constructors call this without awaiting it, so construction returns while the
        /// record may still be loading. The commands exist before LoadData starts.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            if(IsUpdate && !string.IsNullOrEmpty(ControlPoint.ExternalId))
            {
                await LoadData(false, true, GetControlPoint);
            }
        }

        /// <summary>
        /// Success callback of the NFC write. It records the tag as carrying this point's
        /// ExternalId, with the tag serial number as Signature, marks NFC as read and clears any
        /// earlier mismatch warning.
        /// </summary>
        private void OnNFCWrite(string serialNumber)
        {
            ControlPoint.NFCTag = new NFCTagDto { Data= ControlPoint.ExternalId, Signature = serialNumber };
            ControlPoint.NfcStatus = NfcStatus.Read;
            IsNfcMatchFail = false;
        }

        /// <summary>
        /// Failure callback. The flag stays set until a later successful write or
        /// HideNfcMatchWarningCommand clears it.
        /// </summary>
        private void OnNFCFail()
        {
            IsNfcMatchFail = true;
        }

        public override void InitCommands()
        {
            base.InitCommands();
            // Closes any open popups first, including a confirmation that may have run this
            // command, then listens for a tour-type tag write of ExternalId.
            NFCListenCommand = new CustomCommand(async () => {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await NFCManager.StartListeningForWrite(ControlPoint.ExternalId, TagType.Tour, OnNFCWrite, OnNFCFail);
            });

            CancelCommand = new CustomCommand(async () => {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            // With an existing NFC match, it asks for confirmation, and the yes button runs
            // NFCListenCommand. Without a match it listens directly if there is an ExternalId;
            // otherwise it shows a toast.
            NfcPairCommand = new CustomCommand(async () => {
                if (ControlPoint.HasNfcMatch)
                    await ShowActionPopup(AppResources.NewControlPointViewModel_DahaOnceBuKontrol, AppResources.BaseViewModel_Evet, AppResources.ImageGallery_Vazgec, "warning.svg", NFCListenCommand, CancelCommand, "", "",false, false, AppResources.NewControlPointViewModel_DahaOnceBirEslesmeMevcut, true, true, false, "warning.svg");
                else if(!string.IsNullOrEmpty(ControlPoint.ExternalId))
                    NFCListenCommand.Execute(null);
                else
                    ShowSuccessToast(AppResources.NewControlPointViewModel_KontrolNoktasiBilgisiBulunamadi, TimeSpan.FromSeconds(3));
            });

            QrScanCommand = new CustomCommand(async () => {
                // Asks for camera permission only when it is not already granted. If the request
                // throws, the exception is logged and the checked status is kept, which leads to
                // the settings dialog.
                PermissionStatus cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (cameraStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                if (cameraStatus == PermissionStatus.Granted)
                {
                    // Permission granted but no usable camera also leads to the settings dialog.
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await ShowSettingDialog();
                    }
                    else
                    {

                        if (ScanPage == null)
                        {
                            ScanPage = new ZXingScannerPage() { Title = AppResources.NewDeviceViewModel_QrTarama };
                            // On a result: stop scanning, store the decoded text as QrCode and
                            // mark the QR status as read, then pop the scanner page through the
                            // main thread.
                            ScanPage.OnScanResult += (result) =>
                            {
                                ScanPage.IsScanning = false;
                                ControlPoint.QrCode = result.Text;
                                ControlPoint.QrStatus = NfcStatus.Read;
                                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await NavigationManager.PopAsync();
                                });
                            };
                        }
                        await CurrentPage.Navigation.PopAllPopupCustom(true);
                        await NavigationManager.NavigateTo(ScanPage, false);
                    }
                }
                else
                {
                    await ShowSettingDialog();
                }

            });

            // Same confirm-then-act flow as NfcPairCommand, but based on HasQrMatch and leading to
            // QrScanCommand.
            QrPairCommand = new CustomCommand(async () => {
                if (ControlPoint.HasQrMatch)
                    await ShowActionPopup(AppResources.NewControlPointViewModel_DahaOnceBuKontrol, AppResources.BaseViewModel_Evet, AppResources.ImageGallery_Vazgec, "warning.svg", QrScanCommand, CancelCommand, "", "", false, false, AppResources.NewControlPointViewModel_DahaOnceBirEslesmeMevcut, true, true, false, "warning.svg");
                else if (!string.IsNullOrEmpty(ControlPoint.ExternalId))
                    QrScanCommand.Execute(null);
                else
                    ShowSuccessToast(AppResources.NewControlPointViewModel_KontrolNoktasiBilgisiBulunamadi, TimeSpan.FromSeconds(3));
            });

            SaveCommand = new CustomCommand(async () => {
                // Input that fails IsValid stops here and nothing is sent.
                var result = ControlPoint.IsValid();
                if (!result)
                {
                    return;
                }
                // Prepares ControlPoint for posting before either service call; GetControlPoint
                // does the reverse with FillInternalValues.
                ControlPoint.FillPostValues();
                

                // IsUpdate picks the service call; the same checked object goes to
                // UpdateControlPoint or SaveControlPoint.
                if (IsUpdate)
                    await LoadData(true, false, UpdateControlPoint);
                else
                    await LoadData(true, false, SaveControlPoint);
            });

            // Reached from the server's "confirm" reply in SaveControlPoint. It checks and
            // prepares the record again, then repeats the create with IsForceCreate = 1. It always
            // calls SaveControlPoint, even in update mode.
            ForceCreateCommand = new CustomCommand(async () =>
            {
                var result = ControlPoint.IsValid();
                if (!result)
                {
                    return;
                }
                ControlPoint.FillPostValues();
                ControlPoint.IsForceCreate = 1;
                    await LoadData(true, false, SaveControlPoint);
            });


            // Wired to the second button of the popup opened by ShowDeleteCommand.
            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, DeleteControlPoint);
            });

            ShowDeleteCommand = new CustomCommand(async () =>
            {
                // Buttons pair with commands in order: the first label goes with CancelCommand,
                // the second with DeleteCommand.
                await ShowActionPopup(AppResources.NewControlPointViewModel_KontrolNoktasiniSilmekIstediginize, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil, "RemoveControlPointPopupIcon.svg", CancelCommand, DeleteCommand, "", "", false, false);
            });

            HideNfcMatchWarningCommand = new CustomCommand(() =>
            {
                IsNfcMatchFail = false;
            });
        }

        /// <summary>
        /// Shown when the camera cannot be used. On iOS it waits 500 ms, then on the main thread
        /// shows a popup whose first button opens the app settings through AppInfo.ShowSettingsUI
        /// and whose second closes popups. Other platforms get a plain error popup with the same
        /// message.
        /// </summary>
        private async Task ShowSettingDialog()
        {
            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                await Task.Delay(500);
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    await ShowActionPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya, AppResources.ImageGallery_Ayarlar, AppResources.ImageGallery_Vazgec, "InformationIcon.svg", new CustomCommand(() => { AppInfo.ShowSettingsUI(); }), new CustomCommand(async () => { await CurrentPage.Navigation.PopAllPopupCustom(true); }), "", "", false, false, "", false, true, false, "InformationIcon.svg");
                });
            }
            else
            {
                await ShowErrorInformationPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya, null);
            }
        }


        /// <summary>
        /// Run through LoadData from Init. ControlServiceResult handles the outcome first. Only a
        /// successful, non-null reply replaces ControlPoint, converts it with FillInternalValues
        /// and sets Title to its Name; otherwise the id-only shell stays.
        /// </summary>
        public async Task GetControlPoint()
        {
            var result = await Service.GetControlPoint(ControlPoint.ExternalId);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                ControlPoint = result.Data;
                ControlPoint.FillInternalValues();
                Title = ControlPoint.Name;
            }
        }

        /// <summary>
        /// On success it goes back to a new list page and reports the creation. On a failure with a
        /// message, an Action of "confirm" offers ForceCreateCommand (yes) or CancelCommand (no),
        /// and any other action shows the message. A failure with no message shows nothing.
        /// </summary>
        public async Task SaveControlPoint()
        {
            var result = await Service.CreateControlPoint(ControlPoint);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new ControlPointsPage(), false);
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewControlPointViewModel_YeniKontrolNoktasiOlusturuldu, null, null, "");
            }
            else if (!result.Success && !string.IsNullOrEmpty(result.Message))
            { 
                if (result.Action == "confirm") 
                    await ShowActionPopup(result.Message, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", ForceCreateCommand, CancelCommand, "", "", true, true);
                else
                    await ShowInformationPopup("InformationIcon.svg", result.Message, null, null, "");
            }
        }

        /// <summary>
        /// Unlike create, every failure shows result.Message and there is no confirm path.
        /// </summary>
        public async Task UpdateControlPoint()
        {
            var result = await Service.UpdateControlPoint(ControlPoint);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new ControlPointsPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewControlPointViewModel_KontrolNoktasiBasariylaGuncellendi, null, null, "");
            }
            else
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message, null, null, "");
            }

        }

        /// <summary>
        /// Closes the confirmation popup before calling the service. ControlServiceResult reports
        /// the outcome, and the page is left only on success.
        /// </summary>
        public async Task DeleteControlPoint()
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            var result = await Service.DeleteControlPoint(ControlPoint.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new ControlPointsPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewControlPointViewModel_KontrolNoktasiBasariylaSilindi, null, null, "");
            }
        }





    }
}
