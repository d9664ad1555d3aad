/*
 * Backs a screen that creates or edits a pool value record. Which constructor is used sets the
 * mode. Without an id, it builds a blank record and loads the measurement list. With an id, it
 * loads the stored record. Both modes then load facilities and select one, and selecting a
 * facility copies its ExternalId into the record. Save validates the record, requires at least one
 * measured value, prepares the values and sends a create or an update. Delete asks for
 * confirmation first. A successful save or delete resets navigation to the pool values list and
 * shows a result popup.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.PoolValues.Models;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.PoolValues
{
    public class NewPoolValueViewModel : BaseViewModel
    {
        private PoolValueDetailDto _poolValue;
        private System.Collections.Generic.List<PoolFacilityDto> _facilities;
        private PoolFacilityDto _selectedFacility;
        private string _leftButtonText;

        /// <summary>
        /// Only the update constructor sets this. GetPoolValue and DeletePoolValue read it, and
        /// GetPoolValue also stamps it onto the loaded record.
        /// </summary>
        private string PoolValueId { get; set; }
        public bool IsUpdate { get; set; }
        public PoolValueDetailDto PoolValue
        {
            get => _poolValue;
            set
            {
                _poolValue = value;
                OnPropertyChanged();
            }
        }
        public System.Collections.Generic.List<PoolFacilityDto> Facilities
        {
            get => _facilities;
            set
            {
                _facilities = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Setting a non-null facility writes its ExternalId into
        /// PoolValue.InternalFacilityId.Value, so PoolValue must already exist. Setting null only
        /// clears the selection and leaves the record unchanged.
        /// </summary>
        public PoolFacilityDto SelectedFacility
        {
            get => _selectedFacility;
            set
            {
                _selectedFacility = value;
                if (value != null)
                    PoolValue.InternalFacilityId.Value = value.ExternalId;
                OnPropertyChanged();
            }
        }
        public string LeftButtonText
        {
            get => _leftButtonText;
            set
            {
                _leftButtonText = value;
                OnPropertyChanged();
            }
        }
        public ICommand SaveCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand ShowDeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand PopupCloseCommand { get; set; }

        private readonly IPoolValuesService Service;

        public NewPoolValueViewModel(Page currentPage, IPoolValuesService service) : base(currentPage)
        {
            Service = service;
            // The new record gets a fresh GUID as its ExternalId and an empty Parameters
            // collection, which GetMeasurements fills later.
            PoolValue = new PoolValueDetailDto
            {
                ExternalId = Guid.NewGuid().ToString(),
                Parameters = new MvvmHelpers.ObservableRangeCollection<MeasurementDto>(),
                MeasurementDate = DateTime.Now
            };
            LeftButtonText = AppResources.NfcManager_Iptal;
            Init();
        }

        public NewPoolValueViewModel(Page currentPage, IPoolValuesService service, string poolValueId) : base(currentPage)
        {
            Service = service;
            IsUpdate = true;
            PoolValueId = poolValueId;
            LeftButtonText = AppResources.NewTourRouteViewModel_Sil;
            Init();
        }

        /// <summary>
        /// The constructors call this async void method without awaiting it, so construction
        /// finishes before any data has arrived.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            if (IsUpdate && !string.IsNullOrEmpty(PoolValueId))
            {
                await LoadData(true, true, GetPoolValue, GetFacilities);
                // The facility is matched again after both loaders finish, so the lookup uses the
                // loaded record's FacilityExternalId even if GetFacilities ran its own match
                // before GetPoolValue set the record.
                SelectedFacility = Facilities?.FirstOrDefault(x => x.ExternalId == PoolValue?.FacilityExternalId);
            }
            else
            {
                await LoadData(true, true, GetMeasurements, GetFacilities);
                // With exactly one facility, that facility is selected automatically. With zero or
                // several, nothing is selected here.
                if (Facilities?.Count == 1) SelectedFacility = Facilities?.FirstOrDefault();
            }
        }

        public override void InitCommands()
        {
            base.InitCommands();
            SaveCommand = new CustomCommand(async () =>
             {
                 if (!PoolValue.IsValid())
                     return;
                 // All returns true on an empty list as well, so the save stops with a popup when
                 // there are no measurements or every Value is null. A single filled value, such
                 // as 7.2 in any one parameter, lets the save continue.
                 if (PoolValue.Parameters.All(x => !x.Value.HasValue))
                 {
                     await ShowInformationPopup("InformationIcon.svg", AppResources.PoolValue_EnAzBirDegerGirmelisiniz);
                     return;
                 }
                 // This is called just before the record is sent, mirroring the FillInternalValues
                 // call that follows loading in GetPoolValue.
                 PoolValue.FillPostValues();
                 if (IsUpdate)
                 {
                     await LoadData(true, true, UpdatePoolValue);
                 }
                 else
                 {
                     await LoadData(true, true, SavePoolValue);
                 }
             });

            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, DeletePoolValue);
            });

            CancelCommand = new CustomCommand(async () =>
            {
                await NavigationManager.GoBack();
            });

            PopupCloseCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            // Opens a confirmation popup whose two actions are PopupCloseCommand, which only
            // closes popups, and DeleteCommand.
            ShowDeleteCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(AppResources.NewPoolValueViewModel_HavuzDegerleriniSilmekIstediginize, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil, "RemoveControlPointPopupIcon.svg", PopupCloseCommand, DeleteCommand);
            });
        }

        public async System.Threading.Tasks.Task GetPoolValue()
        {
            var result = await Service.GetPoolValue(PoolValueId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // Overwrites the returned ExternalId with the id the page was opened with, so a
                // later update targets that id.
                result.Data.ExternalId = PoolValueId;
                PoolValue = result.Data;
                PoolValue.FillInternalValues();
            }
        }

        public async System.Threading.Tasks.Task GetFacilities()
        {
            var result = await Service.GetFacilities();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                Facilities = result.Data;
            }
            // This runs even when the call fails, and then it reselects from whatever Facilities
            // already held.
            SelectedFacility = Facilities?.FirstOrDefault(x => x.ExternalId == PoolValue?.FacilityExternalId);
        }

        public async System.Threading.Tasks.Task GetMeasurements()
        {
            var result = await Service.GetMeasurements();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // AddRange appends to the existing Parameters, so a second call would add the
                // measurements again.
                PoolValue.Parameters.AddRange(result.Data);
            }
        }

        public async System.Threading.Tasks.Task DeletePoolValue()
        {
            // Closes the confirmation popup before the delete request, so it is not left open
            // while the request runs.
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            var result = await Service.DeletePoolValue(PoolValueId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // On success, the navigation stack is reset to a new PoolValuesPage without
                // animation, and the confirmation popup is shown over it.
                await NavigationManager.PopToRootAndPushAsync(new PoolValuesPage(), animated: false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewPoolValueViewModel_HavuzDegerleriBasariylaSilindi);
            }
        }

        public async System.Threading.Tasks.Task SavePoolValue()
        {
            var result = await Service.CreatePoolValue(PoolValue);
            // Unlike the loaders, save and update do not call ControlServiceResult and report
            // failures themselves. Here a failure with an empty message shows nothing.
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new PoolValuesPage(), animated: false);
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewPoolValueViewModel_HavuzDegerleriOlusturuldu);
            }
            else if (!result.Success && !string.IsNullOrEmpty(result.Message))
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message);
            }
        }

        public async System.Threading.Tasks.Task UpdatePoolValue()
        {
            var result = await Service.UpdatePoolValue(PoolValue);
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new PoolValuesPage(), animated: false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewPoolValueViewModel_HavuzDegerleriBasariylaGuncellendi);
            }
            else
            {
                // Shows the service message on any failure, even when that message is empty.
                await ShowInformationPopup("InformationIcon.svg", result.Message);
            }
        }
    }
}
