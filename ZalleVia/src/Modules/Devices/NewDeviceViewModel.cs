/*
 * Drives a screen that either creates a new device or shows and edits an existing one, depending
 * on which constructor is used. Both constructors seed Device and then call Init, which sets up
 * the commands, subscribes to selection events that fill in personnel, brand and type, loads the
 * group and status lists, and loads the device details when editing. Tag pairing goes through a
 * popup that offers NFC writing or QR scanning, and either path stamps Device.TagInfo with the
 * device's ExternalId and the signature it reads. Saving validates Device, fills its post values
 * and calls the service to create or update it. A create that the server rejects with action
 * "confirm" can be resent with IsForceCreate set.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using ZXing.Net.Mobile.Forms;
using Rg.Plugins.Popup.Extensions;

namespace ZalleVia.Modules.Devices
{
    public class NewDeviceViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on the first scan and reused afterwards, so its OnScanResult handler is attached
        /// only once.
        /// </summary>
        private ZXingScannerPage ScanPage;
        /// <summary>
        /// Created on the first pairing request, bound to this view model and reused on later
        /// requests.
        /// </summary>
        MatchTypePopup MatchTypePopup;
        public string Title { get; set; }
        bool _isUpdate;
        public bool IsUpdate { get => _isUpdate; set { _isUpdate = value; OnPropertyChanged("IsUpdate"); } }
        DeviceDetailDto _device;
        /// <summary>
        /// GetDeviceDetail replaces the whole instance, and the event handlers and commands read
        /// this property at run time, so they always act on the current copy.
        /// </summary>
        public DeviceDetailDto Device { get => _device; set { _device = value; OnPropertyChanged("Device"); } }

        #region Lists        
        List<KeyValueDto> _deviceGroups;
        public List<KeyValueDto> DeviceGroups { get => _deviceGroups; set { _deviceGroups = value; OnPropertyChanged("DeviceGroups"); } }
        List<KeyValueDto> _deviceStatuses;
        public List<KeyValueDto> DeviceStatuses { get => _deviceStatuses; set { _deviceStatuses = value; OnPropertyChanged("DeviceStatuses"); } }
        #endregion

        #region Commands
        public ICommand SearchDeviceTypeCommand { get; set; }
        public ICommand SearchBrandCommand { get; set; }
        public ICommand SearchUserCommand { get; set; }
        public ICommand ClosePopupCommand { get; set; }
        public ICommand ShowPairPopupCommand { get; set; }
        public ICommand PairCommand { get; set; }
        public ICommand OpenQrScanCommand { get; set; }
        public ICommand NfcListenCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand ForceCreateCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        #endregion

        #region Services
        private readonly IDeviceService Service;
        private readonly INFCManager NFCManager;
        #endregion

        #region Constructor

        /// <summary>
        /// The new-device constructor uses one GUID as both ExternalId and TagInfo.DeviceGuid, so a
        /// tag written before the first save already points at this device.
        /// </summary>
        public NewDeviceViewModel(Page currentPage, IDeviceService service, INFCManager nfcManager) : base(currentPage)
        {
            Service = service;
            NFCManager = nfcManager;
            Title = AppResources.NewDeviceViewModel_CihazEkle;

            
            var guid = Guid.NewGuid().ToString();
            Device = new DeviceDetailDto
            {
                ExternalId = guid,
                TagInfo = new NfcTagDto
                {
                    DeviceGuid = guid,
                    Type = TagType.Device
                }
            };
            
            Init();
        }

        /// <summary>
        /// The edit constructor gives Device only the ExternalId until GetDeviceDetail replaces it
        /// with the server copy.
        /// </summary>
        public NewDeviceViewModel(Page currentPage, IDeviceService service, INFCManager nfcManager, string deviceExternalId): base(currentPage)
        {
            Service = service;
            NFCManager = nfcManager;
            Title = AppResources.NewDeviceViewModel_CihazDetayi;
            // This flag is set before Init, so Init loads the details and SaveCommand routes to
            // UpdateDevice.
            IsUpdate = true;
            Device = new DeviceDetailDto()
            {
                ExternalId = deviceExternalId
            };
            Init();
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method is async void and the constructors do not await it, so the lists and details
        /// arrive after the view model has been built.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            // Each handler writes into whichever Device is current when its event fires. The
            // personnel handler copies only ExternalId and FullName into a KeyValueDto.
            Event.Subscribe("PersonnelSelected", (PersonnelDto user) =>
            {
                Device.Personnel = new KeyValueDto()
                {
                    ExternalId = user.ExternalId,
                    Value = user.FullName
                };
            });
            Event.Subscribe("NewDeviceBrandSelect", (KeyValueDto brand) =>
            {
                Device.Brand = brand;
            });
            Event.Subscribe("NewDeviceTypeSelect", (KeyValueDto type) =>
            {
                Device.Type = type;
            });
            // The groups and statuses load together. The device details load afterwards in a
            // separate call, and only in edit mode.
            await LoadData(false, true, GetDeviceGroups, GetDeviceStatus);
            if (IsUpdate)
            {
                await LoadData(false, true, GetDeviceDetail);
            }
        }
        /// <summary>
        /// Callback passed to NFCManager. It marks the tag as NFC rather than QR and stores the
        /// serial number as the signature, mirroring the QR scan handler.
        /// </summary>
        private void OnNFCWrite(string serialNumber)
        {
            Device.HasQrTag = false;
            Device.HasNfcTag = true;
            Device.TagInfo.Type = TagType.Device;
            Device.TagInfo.DeviceGuid = Device.ExternalId;
            Device.TagInfo.TagSignature = serialNumber;
        }
        public override void InitCommands()
        {
            base.InitCommands();
            SearchDeviceTypeCommand = new CustomCommand(async e =>
            {
                await NavigationManager.PushModalAsync(new SearchDeviceType(), true);
            });
            SearchBrandCommand = new CustomCommand(async e =>
            {
                await NavigationManager.PushModalAsync(new SearchDeviceBrand(), true);
            });
            SearchUserCommand = new CustomCommand(async e =>
            {
                await NavigationManager.NavigateToPersonnel();
            });
            // There are three outcomes. An already matched device asks for confirmation first, a
            // device with an id opens the match-type popup directly, and a device without an id
            // only shows a toast.
            PairCommand = new CustomCommand(async () =>
            {
                if (Device.HasMatch)
                {
                    // Choosing yes runs ShowPairPopupCommand, and choosing cancel closes the
                    // popups.
                    await ShowActionPopup(AppResources.NewDeviceViewModel_DahaOnceBuCihaz, AppResources.BaseViewModel_Evet, AppResources.ImageGallery_Vazgec, "warning.svg", ShowPairPopupCommand, ClosePopupCommand);
                }
                else if (!string.IsNullOrEmpty(Device.ExternalId))
                {
                    ShowPairPopupCommand.Execute(null);
                }
                else
                {
                    ShowSuccessToast(AppResources.NewDeviceViewModel_CihazKimlikBilgisiBulunamadi, TimeSpan.FromSeconds(3));
                }
            });
            ShowPairPopupCommand = new CustomCommand(async () =>
            {
                if (MatchTypePopup == null)
                {
                    MatchTypePopup = new MatchTypePopup() { BindingContext = this };
                }
                // Any open popups are closed first, so only the match-type popup is left on
                // screen.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(MatchTypePopup);
            });
            SaveCommand = new CustomCommand(async () =>
            {
                // An invalid device stops here without any service call. FillPostValues runs
                // before ToPost is called in SaveDevice or UpdateDevice.
                if (!Device.IsValid())
                {
                    return;
                }
                Device.FillPostValues();

                if (IsUpdate)
                {
                    await LoadData(true, false, UpdateDevice);
                }
                else
                {
                    await LoadData(true, false, SaveDevice);
                }
            });
            // This command is reached from the confirm popup in SaveDevice. It resends the create
            // with IsForceCreate set. In edit mode it fills the values and sets the flag but sends
            // nothing.
            ForceCreateCommand = new CustomCommand(async () =>
            {
                if (!Device.IsValid())
                {
                    return;
                }
                Device.FillPostValues();
                Device.IsForceCreate = true;
                if (!IsUpdate) {
                    await LoadData(true, false, SaveDevice);
                }
            });
            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, DeleteDevice);
            });
            NfcListenCommand = new CustomCommand(async () =>
            {
                // The device's ExternalId is passed so the written tag refers to this device.
                // OnNFCWrite records the result afterwards.
                await NFCManager.StartListeningForWrite(Device.ExternalId, TagType.Device, OnNFCWrite);
            });

            ClosePopupCommand = new CustomCommand(async () => {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            // qr kod okutma
            OpenQrScanCommand = new CustomCommand(async () => {

                // The match-type popup is closed before the camera flow starts.
                await CurrentPage.Navigation.PopAllPopupCustom();
                // Permission is requested only when it is not already granted. If the request
                // throws, the exception is logged and the old status is kept, which leads to
                // ShowSettingDialog.
                var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (cameraStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        cameraStatus = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }

                if (cameraStatus == PermissionStatus.Granted)
                {
                    // Even with permission granted, a missing camera or missing photo support
                    // sends the user to the settings dialog instead of the scanner.
                    if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await ShowSettingDialog();
                        return;
                    }
                    if (ScanPage == null)
                    {
                        ScanPage = new ZXingScannerPage
                        {
                            Title = AppResources.NewDeviceViewModel_QrTarama
                        };
                        // The handler stops scanning, switches the tag flags to QR, stores the
                        // scanned text as the signature and then pops the scanner page on the main
                        // thread.
                        ScanPage.OnScanResult += (result) =>
                        {
                            ScanPage.IsScanning = false;
                            Device.HasNfcTag = false;
                            Device.HasQrTag = true;
                            Device.TagInfo.DeviceGuid = Device.ExternalId;
                            Device.TagInfo.Type = TagType.Device;
                            Device.TagInfo.TagSignature = result.Text;

                            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                            {
                                await NavigationManager.PopAsync();
                            });
                        };
                    }
                    await NavigationManager.NavigateTo(ScanPage);
                }
                else
                {
                    await ShowSettingDialog();
                }
            });
        }
        /// <summary>
        /// On iOS this waits 500 ms and then shows a popup whose first button opens the app
        /// settings and whose second closes the popups. Other platforms get only an error popup
        /// with the same message.
        /// </summary>
        private async Task ShowSettingDialog()
        {
                   
            //settinglere gonder
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                await Task.Delay(500);
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => {
                    await ShowActionPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya,
                    AppResources.ImageGallery_Ayarlar, AppResources.ImageGallery_Vazgec, "InformationIcon.svg", new CustomCommand(() =>
                    {
                        AppInfo.ShowSettingsUI();
                    }), new CustomCommand(async () => { await CurrentPage.Navigation.PopAllPopupCustom(); }), "", "", false, false,"",false,true, false, "InformationIcon.svg");
                });
            }

            else
            {
                await ShowErrorInformationPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya);

            }
                
        }
        public async Task GetDeviceDetail()
        {
            // The details are loaded by ExternalId. Device is replaced only when the call succeeds
            // and returns data, and FillInternalValues then runs on the new copy.
            var result = await Service.GetDeviceDetail(Device.ExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                Device = result.Data;
                Device.FillInternalValues();
            }
        }
        private async Task GetDeviceGroups()
        {
            var result = await Service.GetDeviceGroups();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Groups with a null or empty ExternalId are dropped. For example, three groups
                // where one has an empty ExternalId leave two in the list.
                DeviceGroups = result.Data.Where(x => !string.IsNullOrEmpty(x.ExternalId)).ToList();
            }
        }
        public async Task GetDeviceStatus()
        {
            var result = await Service.GetDeviceStatuses();
            await ControlServiceResult(result);
            if (result.Success)
            {
                DeviceStatuses = result.Data;
            }
        }
        public async Task SaveDevice()
        {
            // ControlServiceResult is not called here, so failures are handled locally. A message
            // with action "confirm" offers ForceCreateCommand on yes, any other message is shown
            // as information, and a failure with an empty message shows nothing.
            var result = await Service.CreateDevice(Device.ToPost());
            if (result.Success)
            {
                // On success the navigation is reset to the root with the device list pushed, and
                // then the success popup is shown.
                await NavigationManager.PopToRootAndPushAsync(new DeviceListPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewDeviceViewModel_CihazBasariylaEklendi);
            }
            else if(!result.Success && !string.IsNullOrEmpty(result.Message)) {
                if(result.Action == "confirm")
                {
                    await ShowActionPopup(result.Message, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", ForceCreateCommand, ClosePopupCommand, "", "", true, true);
                }
                else
                {
                    await ShowInformationPopup("InformationIcon.svg", result.Message);
                }
            }
        }
        public async Task UpdateDevice()
        {
            // Unlike SaveDevice, this method hands the result to ControlServiceResult, and it has
            // no confirm or force path.
            var result = await Service.UpdateDevice(Device.ToPost());
            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new DeviceListPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewDeviceViewModel_CihazBasariylaGuncellendi);
            }
        }
        public async Task DeleteDevice()
        {
            // The delete is sent by ExternalId only. On success it returns to the device list the
            // same way as save and update do.
            var result = await Service.DeleteDevice(Device.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new DeviceListPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewDeviceViewModel_CihazBasariylaSilindi);
            }
        }
        #endregion
    }
}
