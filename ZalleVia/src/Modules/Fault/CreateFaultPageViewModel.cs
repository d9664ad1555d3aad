/*
 * Backs a page that either creates a fault record for a device or edits an existing one, depending
 * on the constructor's isUpdate flag. The constructor stores the services and the id, then starts
 * Init, which wires the commands and loads data through the base LoadData helper. In create mode
 * it loads the device detail, statuses, priorities and permission. In edit mode it loads the fault
 * first, then the lists, because the list loaders read the loaded fault. Picker selections write
 * straight into the shared Fault object, which ValidateFields checks and SaveFault or UpdateFault
 * posts through ToPost.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using System.Windows.Input;
using ZalleVia.Utility;
using ZalleVia.Modules.Login.Models;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Modules.Maintenance;
using ZalleVia.Globalization;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Fault
{
    public class CreateFaultPageViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Fixed at construction. It decides which loaders Init runs, whether the pickers are
        /// preselected, and whether saving posts a new fault or an update.
        /// </summary>
        private readonly OperationMode PageMode;
        /// <summary>
        /// Set only in edit mode, where it identifies the fault to fetch. It stays null in create
        /// mode.
        /// </summary>
        private readonly string FaultExternalId;
        /// <summary>
        /// Set only in create mode, where it identifies the device the new fault belongs to. It
        /// stays null in edit mode, so the maintenance navigation that reads it is reached only
        /// after a create.
        /// </summary>
        private readonly string _currentDeviceExternalId;
        private SecurityGroupDto _permission;
        private FaultDetailDto _fault;
        private List<KeyValueDto> _priorities;
        private List<KeyValueDto> _faultStatus;
        private KeyValueDto _selectedPriority;
        private KeyValueDto _selectedFaultStatus;
        private bool _cancelButtonVisibility;
        private readonly IFaultService _faultService;
        private readonly IDeviceService _deviceService;
        private readonly IMenuService _menuService;
        #endregion

        #region Properties

        public SecurityGroupDto Permission
        {
            get
            {
                return _permission;
            }
            set
            {
                _permission = value;
                OnPropertyChanged(nameof(Permission));
            }
        }
        public FaultDetailDto Fault
        {
            get
            {
                return _fault;
            }
            set
            {
                _fault = value;
                OnPropertyChanged(nameof(Fault));
            }
        }
        public List<KeyValueDto> Priorities
        {
            get
            {
                return _priorities;
            }
            set
            {
                _priorities = value;
                OnPropertyChanged(nameof(Priorities));
            }
        }
        public List<KeyValueDto> FaultStatus
        {
            get
            {
                return _faultStatus;
            }
            set
            {
                _faultStatus = value;
                OnPropertyChanged(nameof(FaultStatus));
            }
        }
        /// <summary>
        /// Setting a non-null item copies its Id, cast to FaultPriority, into Fault.Priority, so
        /// the picker choice reaches the DTO that ToPost sends. Setting null clears the selection
        /// but leaves Fault.Priority unchanged. Fault must already be non-null when a non-null
        /// value is set.
        /// </summary>
        public KeyValueDto SelectedPriority
        {
            get
            {
                return _selectedPriority;
            }
            set
            {
                _selectedPriority = value;
                if (_selectedPriority != null)
                    Fault.Priority = (FaultPriority)_selectedPriority.Id;
                OnPropertyChanged(nameof(SelectedPriority));
            }
        }
        /// <summary>
        /// Works like SelectedPriority. A non-null item's Id is cast to FaultStatus and written to
        /// Fault.Status, and null leaves Fault.Status as it was.
        /// </summary>
        public KeyValueDto SelectedFaultStatus
        {
            get
            {
                return _selectedFaultStatus;
            }
            set
            {
                _selectedFaultStatus = value;
                if (_selectedFaultStatus != null)
                    Fault.Status = (FaultStatus)_selectedFaultStatus.Id;
                OnPropertyChanged(nameof(SelectedFaultStatus));
            }
        }
        public bool CancelButtonVisibility
        {
            get
            {
                return _cancelButtonVisibility;
            }
            set
            {
                _cancelButtonVisibility = value;
                OnPropertyChanged(nameof(CancelButtonVisibility));
            }
        }


        #endregion

        #region Commands

        public ICommand CancelCommand { get; set; }
        public ICommand RemoveCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand SaveFaultCommand { get; set; }
        public ICommand SaveFaultWithoutMaintanenceCommand { get; set; }
        public ICommand SaveFaultWithMaintanenceCommand { get; set; }
        public ICommand FaultMaintanenceDetailCommand { get; set; }

        #endregion
        /// <summary>
        /// In create mode an empty FaultDetailDto is made here, so GetDeviceDetail and the picker
        /// setters have an object to write into. In edit mode Fault stays null until GetFaultDetail
        /// succeeds. Init is not awaited, so the constructor returns before any data has loaded.
        /// </summary>
        public CreateFaultPageViewModel(Page currentPage, string externalId, bool isUpdate, IFaultService faultService, IDeviceService deviceService, IMenuService menuService) : base(currentPage)
        {
            _faultService = faultService;
            _deviceService = deviceService;
            _menuService = menuService;
            PageMode = isUpdate ? OperationMode.Edit : OperationMode.Create;

            if (isUpdate)
            {
                FaultExternalId = externalId;
            }
            else
            {
                _currentDeviceExternalId = externalId;
                Fault = new FaultDetailDto();
            }

            Init();
        }

        #region Init

        /// <summary>
        /// In edit mode the fault is loaded in its own awaited LoadData call before the lists.
        /// GetFaultTypes and GetPriorities read Fault.Status and Fault.Priority to preselect items,
        /// and those setters write into Fault. If the fault could not be loaded, loading stops and
        /// the lists are never fetched.
        /// </summary>
        private async void Init()
        {
            InitCommands();

            if (PageMode == OperationMode.Create)
            {
                await LoadData(false, true, GetDeviceDetail, GetFaultTypes, GetPriorities, GetPermission);
            }
            else if (PageMode == OperationMode.Edit)
            {
                await LoadData(false, true, GetFaultDetail);
                if (Fault == null)
                    return;
                await LoadData(false, true, GetFaultTypes, GetPriorities, GetPermission);

                // When HasInsertAccess is false, the fault is flagged IsCompleted. When it is
                // true, the cancel button is shown instead.
                if (HasInsertAccess)
                {
                    CancelButtonVisibility = true;

                }
                else
                {
                    Fault.IsCompleted = true;
                }
            }


        }

        public override void InitCommands()
        {
            #region CancelCommand

            // Opens a confirmation popup. Its confirm action is RemoveCommand, which deletes the
            // fault, and its dismiss action is CancelPopupCommand, which only closes the popups.
            CancelCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(AppResources.CreateFaultPageViewModel_BuArizaKaydiniSilmek, AppResources.BankDetailViewModel_Eminim, AppResources.NfcManager_Iptal, "InformationIcon.svg", RemoveCommand, CancelPopupCommand, "", "", true, true);
            });

            #endregion

            #region RemoveCommand

            RemoveCommand = new CustomCommand(async () =>
                {
                    await LoadData(true, false, DeleteFault);
                });

            #endregion

            #region CancelPopupCommand

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            #endregion

            #region SaveFaultCommand

            // Nothing is sent unless every check in ValidateFields passes. The permission is
            // fetched again together with the save or update.
            SaveFaultCommand = new CustomCommand(async () =>
            {
                if (await ValidateFields())
                {
                    if (PageMode == OperationMode.Create)
                    {
                        await LoadData(true, false, SaveFault, GetPermission);
                    }
                    else if (PageMode == OperationMode.Edit)
                    {
                        await LoadData(true, false, UpdateFault, GetPermission);
                    }
                }
            });

            #endregion

            #region SaveFaultWithoutMaintanenceCommand

            // This is the dismiss action of the popup shown by SaveFault. It closes the popups,
            // resets navigation to the faults list and shows a toast for three seconds.
            SaveFaultWithoutMaintanenceCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await NavigationManager.PopToRootAndPushAsync(new FaultsPage(), false);
                ShowSuccessToast(AppResources.CreateFaultPageViewModel_ArizaKaydiBasariylaOlusturuldu, TimeSpan.FromSeconds(3));
            });

            #endregion

            #region SaveFaultWithMaintanenceCommand

            // This is the confirm action of the popup shown by SaveFault. It opens a maintenance
            // creation page for the same device the fault was created for.
            SaveFaultWithMaintanenceCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await NavigationManager.NavigateTo(new IndependentMaintenanceCreatePage(_currentDeviceExternalId));
            });

            #endregion

            #region FaultMaintanenceDetailCommand
            // Any parameter that is not an AppliedMaintenanceDto is ignored.
            FaultMaintanenceDetailCommand = new CustomCommand(async (object e) =>
            {
                if (e is AppliedMaintenanceDto maintenance)
                {
                    await NavigationManager.NavigateTo(new MaintenanceDetailPage(maintenance.ExternalId));
                }
            });

            #endregion

            base.InitCommands();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The checks run in a fixed order, and only the first failure shows a popup. For example,
        /// if the subject is filled in but no priority is chosen, the priority popup appears, false
        /// is returned, and the status and reason are not checked. Null and empty strings both
        /// count as missing.
        /// </summary>
        private async Task<bool> ValidateFields()
        {
            if (string.IsNullOrEmpty(Fault.Subject))
            {
                await ShowErrorInformationPopup(AppResources.CreateFaultPageViewModel_KonuBosGecilemez, null);
                return false;
            }

            if (SelectedPriority == null)
            {
                await ShowErrorInformationPopup(AppResources.CreateFaultPageViewModel_LutfenAciliyetDurumuSeciniz, null);
                return false;
            }

            if (SelectedFaultStatus == null)
            {
                await ShowErrorInformationPopup(AppResources.CreateFaultPageViewModel_LutfenArizaDurumuSeciniz, null);
                return false;
            }

            if (string.IsNullOrEmpty(Fault.Reason))
            {
                await ShowErrorInformationPopup(AppResources.CreateFaultPageViewModel_LutfenArizaNedeniGiriniz, null);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The service result is passed to ControlServiceResult before Data is read. Permission is
        /// then assigned whether or not the call succeeded.
        /// </summary>
        public async Task GetPermission()
        {
            var result = await _menuService.GetPermission();
            await ControlServiceResult(result);
            Permission = result.Data;
        }
        /// <summary>
        /// On success the fetched DTO replaces Fault. Null image lists are swapped for empty ones,
        /// so code that reads ImageBytes or ImageUrls gets an empty list instead of null.
        /// </summary>
        public async Task GetFaultDetail()
        {
            var result = await _faultService.GetFaultsById(FaultExternalId);
            await ControlServiceResult(result);

            if (result.Success)
            {
                Fault = result.Data;
                Fault.ImageBytes ??= new List<ImageItem>();
                Fault.ImageUrls ??= new List<ImageUrlItem>();
            }
        }
        /// <summary>
        /// Despite its name, this loads fault statuses. A failed, null or empty result leaves
        /// FaultStatus as it was. In edit mode the item whose Id equals the integer value of
        /// Fault.Status is selected, so a status of 2 selects the item with Id 2. If nothing
        /// matches, the selection becomes null and Fault.Status is not changed.
        /// </summary>
        private async Task GetFaultTypes()
        {
            var result = await _faultService.GetFaultStatuses();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null && result.Data.Count != 0)
            {
                FaultStatus = result.Data;

                if (PageMode == OperationMode.Edit)
                {
                    SelectedFaultStatus = FaultStatus.FirstOrDefault(x => x.Id == (int)Fault.Status);
                }
            }
        }
        /// <summary>
        /// Follows the same rules as GetFaultTypes, but for priorities. In create mode nothing is
        /// preselected, so the user has to pick one before ValidateFields passes.
        /// </summary>
        private async Task GetPriorities()
        {
            var result = await _faultService.GetFaultPriorities();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null && result.Data.Count != 0)
            {
                Priorities = result.Data;

                if (PageMode == OperationMode.Edit)
                {
                    SelectedPriority = Priorities.FirstOrDefault(x => x.Id == (int)Fault.Priority);
                }
            }
        }
        /// <summary>
        /// On success the navigation stack is reset to the faults list before the confirmation
        /// popup appears.
        /// </summary>
        private async Task UpdateFault()
        {
            var result = await _faultService.UpdateFault(Fault.ToPost());
            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new FaultsPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.CreateFaultPageViewModel_ArizaKaydiBasariylaGuncellendi, null);
            }
        }

        /// <summary>
        /// A successful create does not navigate by itself. It shows a popup whose two commands
        /// decide what happens next: go on to maintenance, or return to the faults list.
        /// </summary>
        private async Task SaveFault()
        {
            var result = await _faultService.SaveFault(Fault.ToPost());
            await ControlServiceResult(result);

            if (result.Success)
            {
                await ShowActionPopup(AppResources.CreateFaultPageViewModel_BuCihazdaOlusturulanAriza, AppResources.CreateFaultPageViewModel_BakimYap, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", SaveFaultWithMaintanenceCommand, SaveFaultWithoutMaintanenceCommand, "", "", true, true);
            }
        }

        /// <summary>
        /// The fault is identified by Fault.ExternalId, as taken from the loaded DTO. This is
        /// reached only through the confirmation popup opened by CancelCommand.
        /// </summary>
        private async Task DeleteFault()
        {
            var result = await _faultService.DeleteFault(Fault.ExternalId);
            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new FaultsPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.CreateFaultPageViewModel_ArizaKaydiBasariylaSilindi, null);
            }
        }

        /// <summary>
        /// Runs only in create mode, where Fault was made in the constructor. Only a few device
        /// fields are copied into a new DeviceInfoDto, and a missing Brand leaves BrandName null. A
        /// failed or empty result leaves DeviceDetail unset.
        /// </summary>
        private async Task GetDeviceDetail()
        {
            var result = await _deviceService.GetDeviceDetail(_currentDeviceExternalId);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                Fault.DeviceDetail = new DeviceInfoDto
                {
                    ExternalId = result.Data.ExternalId,
                    Name = result.Data.Name,
                    SerialNumber = result.Data.SerialNumber,
                    BrandName = result.Data.Brand?.Value,
                    Model = result.Data.Model
                };
            }

        }

        #endregion
    }
}
