/*
 * Drives the screen where the user chooses a device before creating a fault or an independent
 * maintenance record. The device can be picked by hand from a group, by scanning a QR code, or by
 * reading an NFC tag. Groups and the full device list load once at start. Choosing a group filters
 * the full list in memory into Devices. QR and NFC lookups ask IDeviceService for a device id and
 * go straight to the matching create page when one comes back.
 */
namespace ZalleVia.Modules.Fault
{
	using MvvmHelpers;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using ZalleVia.Core.Base;
	using ZalleVia.Core.ViewModel;
	using ZalleVia.Entities;
	using ZalleVia.Utility;
	using ZalleVia.Modules.Fault.Models;
	using ZalleVia.Modules.Devices;
	using Rg.Plugins.Popup.Extensions;
	using ZalleVia.Globalization;
	using Xamarin.Forms;
	using ZXing.Net.Mobile.Forms;
    using ZalleVia.Core;

    public class SelectDevicePageViewModel : Core.ViewModel.BaseViewModel
	{
		#region Fields

		/// <summary>
		/// Created on the first scan request and reused afterwards, so its result handler is
		/// attached only once.
		/// </summary>
		ZXingScannerPage QrScanPage;
		readonly IDeviceService Service;
		readonly INFCManager NFCManager;

		private string _pageTitle;
		public string PageTitle
		{
			get => _pageTitle;
			set
			{
				_pageTitle = value;
				OnPropertyChanged(nameof(PageTitle));
			}
		}

		private ObservableRangeCollection<KeyValueDto> _deviceGroup;
		public ObservableRangeCollection<KeyValueDto> DeviceGroup
		{
			get => _deviceGroup;
			set
			{
				_deviceGroup = value;
				OnPropertyChanged(nameof(DeviceGroup));
			}
		}

		private ObservableRangeCollection<DeviceDto> _devices;
		public ObservableRangeCollection<DeviceDto> Devices
		{
			get => _devices;
			set
			{
				_devices = value;
				OnPropertyChanged(nameof(Devices));
			}
		}

		private KeyValueDto _selectedGroup;
		public KeyValueDto SelectedGroup
		{
			get => _selectedGroup;
			set
			{
				_selectedGroup = value;
				if (_selectedGroup != null)
				{
					DevicesGroupChanged();
				}
				OnPropertyChanged(nameof(SelectedGroup));
			}
		}

		private DeviceDto _selectedDevice;
		public DeviceDto SelectedDevice
		{
			get => _selectedDevice;
			set
			{
				_selectedDevice = value;
				OnPropertyChanged(nameof(SelectedDevice));
			}
		}

        /// <summary>
        /// Picks the page title and the target create page: maintenance when true, fault when
        /// false.
        /// </summary>
        bool IsForMaintenance { get; set; }

		public ICommand OpenQrScanCommand { get; set; }
		public ICommand NfcListenCommand { get; set; }
		public ICommand ClosePopupCommand { get; set; }
		public ICommand ContinueCommand { get; set; }
		public string ReadedQrData { get; set; }
        public NfcTagDto NfcInfo { get; set; }
        public List<DeviceDto> AllDevices { get; set; }
		#endregion

		#region CTOR
		/// <summary>
		/// The collections are created before Init runs, because Init fills DeviceGroup and then
		/// selects a group that filters into Devices.
		/// </summary>
		public SelectDevicePageViewModel(Page currentPage, bool forMaintenance, IDeviceService service, INFCManager nfcManager) : base(currentPage)
		{
            Service = service;
            NFCManager = nfcManager;
            IsForMaintenance = forMaintenance;
            DeviceGroup = new ObservableRangeCollection<KeyValueDto>();
			Devices = new ObservableRangeCollection<DeviceDto>();
			PageTitle = IsForMaintenance ? AppResources.SelectDevicePageViewModel_CihazBakimi : AppResources.SelectDevicePageViewModel_ArizaKaydi;
			InitCommands();
			Init();
		}
		#endregion

		#region Functions

		/// <summary>
		/// Ignores any payload that is not an NfcTagWriteDto. It converts the integer Type to
		/// TagType and stores the result in NfcInfo, which CheckDeviceForNfc then sends to the
		/// service.
		/// </summary>
		async void OnNFCRead(object data)
        {
			if (data is NfcTagWriteDto nfcTag)
			{
                NfcInfo = new NfcTagDto()
                {
                    DeviceGuid = nfcTag.DeviceGuid,
                    Type = (TagType)nfcTag.Type,
                    TagSignature = nfcTag.TagSignature
                };
				await LoadData(true, false, CheckDeviceForNfc);
			}
		}

		/// <summary>
		/// Loads the groups and all devices first, then selects the first group. That selection
		/// runs DevicesGroupChanged, so it must come after AllDevices is set. With no groups,
		/// SelectedGroup stays null and Devices stays empty.
		/// </summary>
		async void Init()
		{
			await LoadData(false, true, GetDeviceGroup, GetAllDevices);
			SelectedGroup = DeviceGroup.FirstOrDefault();
		}

		public override void InitCommands()
		{
			OpenQrScanCommand = new CustomCommand(async () =>
			{
				if (QrScanPage == null)
				{
					QrScanPage = new ZXingScannerPage { Title = PageTitle };
					// Scanning stops before any other step so only one result is handled. The page
					// is then popped and the lookup runs on the main thread, because navigation
					// must happen there.
					QrScanPage.OnScanResult += (result) => {
						QrScanPage.IsScanning = false;
						Device.BeginInvokeOnMainThread(async () =>
						{
							await NavigationManager.PopAsync();
							ReadedQrData = result.Text;
							await LoadData(true, false, CheckDevice);
						});
					};
				}
				await NavigationManager.NavigateTo(QrScanPage, false);
			});

			NfcListenCommand = new CustomCommand(async () =>
			{
				await NFCManager.StartListeningForRead(OnNFCRead, null);
			});

			ClosePopupCommand = new CustomCommand(async () =>
			{
				await CurrentPage.Navigation.PopAllPopupCustom(true);
			});

			// Requires a group and then a device, showing a separate error for each. Only then
			// does it navigate using the device's ExternalId.
			ContinueCommand = new CustomCommand(async () =>
			{
                if (SelectedGroup == null)
                {
                    await ShowErrorInformationPopup(AppResources.SelectDevicePageViewModel_LutfenCihazGrubuSeciniz);
                    return;
                }
                else if (SelectedDevice == null)
                {
                    await ShowErrorInformationPopup(AppResources.SelectDevicePageViewModel_LutfenCihazSeciniz);
                    return;
                }
				await NavigateToCreatePage(SelectedDevice.ExternalId);
			});

			base.InitCommands();
		}

        async Task NavigateToCreatePage(string deviceExternalId)
        {
            if (IsForMaintenance)
            {
                await NavigationManager.NavigateTo(new Maintenance.IndependentMaintenanceCreatePage(deviceExternalId));
            }
            else
            {
                await NavigationManager.NavigateTo(new CreateFaultPage(deviceExternalId));
            }
        }

        void DevicesGroupChanged()
		{
			// A selected group whose ExternalId equals Guid.Empty.ToString() matches every device.
			// Any other group keeps only devices with the same DeviceGroupExternalId.
			var deviceList = AllDevices?.Where(c => SelectedGroup?.ExternalId == Guid.Empty.ToString() || c.DeviceGroupExternalId == SelectedGroup?.ExternalId).ToList();
			// Devices is cleared and refilled rather than replaced, so the bound collection
			// instance never changes. While AllDevices is null the list stays empty.
			Devices.Clear();
			if (deviceList != null)
				Devices.AddRange(deviceList);
		}

        /// <summary>
        /// Results are appended to DeviceGroup, which starts empty and is filled only here.
        /// </summary>
        async Task GetDeviceGroup()
        {
            var result = await Service.GetDeviceGroups();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                DeviceGroup.AddRange(result.Data);
            }
        }

        /// <summary>
        /// AllDevices keeps its previous value, null at start, when the call fails or returns no
        /// data.
        /// </summary>
        async Task GetAllDevices()
        {
            var result = await Service.GetDevices();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                AllDevices = result.Data;
            }
        }

        /// <summary>
        /// Navigates only when the service succeeds and returns an id that is neither empty nor
        /// Guid.Empty. A failure without a message shows a not-found toast. A success with an empty
        /// or Guid.Empty id shows nothing.
        /// </summary>
        async Task CheckDevice()
        {
            var result = await Service.CheckDeviceForQr(ReadedQrData);
            await ControlServiceResult(result);

            if (result.Success && !string.IsNullOrEmpty(result.Data) && result.Data != Guid.Empty.ToString())
            {
                await NavigateToCreatePage(result.Data);
            }
            else
            {
                if (!result.Success && string.IsNullOrEmpty(result.Message))
                {
                    ShowSuccessToast(AppResources.SelectDevicePageViewModel_CihazBulunamadi, TimeSpan.FromSeconds(2));
                }
            }
        }

        /// <summary>
        /// Unlike CheckDevice, this does not pass the result to ControlServiceResult. It closes all
        /// popups first, then either navigates or shows an information popup with the service
        /// message, or the not-found text when the message is empty.
        /// </summary>
        async Task CheckDeviceForNfc()
        {
            var result = await Service.CheckDeviceForNfc(NfcInfo);
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            if (result.Success && !string.IsNullOrEmpty(result.Data) && result.Data != Guid.Empty.ToString())
            {
                await NavigateToCreatePage(result.Data);
            }
            else
            {
                await ShowInformationPopup("InformationIcon.svg", string.IsNullOrEmpty(result.Message) ? AppResources.SelectDevicePageViewModel_CihazBulunamadi: result.Message);
            }
        }

		#endregion
	}
}
