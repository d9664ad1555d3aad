/*
 * First step of an independent maintenance for one device. Construction starts loading the device
 * detail and the available checklists. Picking a checklist fetches its detail, and two agreement
 * items, for the maintenance instructions and the materials list, are confirmed by reading their
 * text in HTML popups. Save needs a selected checklist and every agreement item to validate. It
 * then fills MaintenanceCreateForPost and navigates, with the stack cleared, to the form page that
 * IndependentMaintenanceCreateFormViewModel drives.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Templates.Popups;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class IndependentMaintenanceCreateViewModel : BaseViewModel
    {
        private readonly IMaintenanceService MaintenanceService;

        private readonly IDeviceService DeviceService;

        /// <summary>
        /// Comes from the page constructor. It is used to fetch the device detail and is copied
        /// into the post DTO before navigation.
        /// </summary>
        private string DeviceExternalId { get; set; }

        /// <summary>
        /// Mirrors the selected checklist's ExternalId so that the not-null-or-empty rule added in
        /// Init has a string to check.
        /// </summary>
        public ValidatableProperty<string> InternalSelectedControl { get; set; }

        private CheckListDetailDto checkListDetail;

        public CheckListDetailDto CheckListDetail
        {
            get => checkListDetail; set
            {
                checkListDetail = value;
                OnPropertyChanged(nameof(CheckListDetail));
            }
        }

        /// <summary>
        /// Filled by GetControlList through AddRange and never replaced, so views bound to it keep
        /// the same instance.
        /// </summary>
        public ObservableRangeCollection<KeyValueDto> ControlList { get; set; }

        private ObservableRangeCollection<CheckListDto> _agreementList;
        /// <summary>
        /// Holds the two fixed items keyed "1" (instructions) and "2" (materials). The approve
        /// commands and ShowInstructionPopup find items by these keys, so the keys must stay in
        /// sync.
        /// </summary>
        public ObservableRangeCollection<CheckListDto> AgreementList
        {
            get { return _agreementList; }
            set
            {
                _agreementList = value;
                OnPropertyChanged(nameof(AgreementList));
            }
        }

        /// <summary>
        /// Created once in the constructor and filled only in NavigeIndependentMaintenanceFormPage,
        /// just before it is handed to the form page.
        /// </summary>
        public MaintenanceCreateDto MaintenanceCreateForPost { get; set; }
        private DeviceDetailDto deviceDetail;

        public DeviceDetailDto DeviceDetail
        {
            get => deviceDetail; set
            {
                deviceDetail = value;
                OnPropertyChanged(nameof(DeviceDetail));
            }
        }

        /// <summary>
        /// Created on its first opening and then reused. Its bindings to this view model keep the
        /// shown HTML current when CheckListDetail is replaced.
        /// </summary>
        private InformationHtmlPopup MaintenanceInstructionPopup;

        private InformationHtmlPopup ListOfMaterialsPopup;

        private bool controlIsSelected;

        public bool ControlIsSelected
        {
            get => controlIsSelected; set
            {

                controlIsSelected = value;
                OnPropertyChanged(nameof(ControlIsSelected));

            }
        }

        private KeyValueDto selectedControl;

        public KeyValueDto SelectedControl
        {
            get { return selectedControl; }
            set
            {
                selectedControl = value;
                // Drives ControlIsSelected and the validated mirror together.
                // InternalSelectedControl is created in the constructor before any selection can
                // happen, and a null selection sets its value to null.
                ControlIsSelected = value != null;
                InternalSelectedControl.Value = value?.ExternalId;

                // Confirmations and the detail belong to the previous checklist, so they are cleared
                // whenever the selection changes. AgreementList must exist before this setter runs.
                foreach (var item in AgreementList)
                {
                    item.IsSelected = false;
                }
                CheckListDetail = null;
                // This runs on the main thread after the setter returns, so the detail arrives
                // later; until then CheckListDetail is empty.
                Device.BeginInvokeOnMainThread(async () => await LoadData(usePartialLoading: false, usePageLoading: false, GetCheckListDetail));
            }
        }

        public ICommand SaveCommand { get; set; }
        public ICommand ApproveListOfMaterialsCommand { get; set; }
        public ICommand ApproveMaintenanceInstructionCommand { get; set; }
        public ICommand ShowInstructionPopup { get; set; }

        public IndependentMaintenanceCreateViewModel(Page currentPage, string deviceExternalId, IDeviceService service, IMaintenanceService maintenanceService) : base(currentPage)
        {
            DeviceService = service;
            MaintenanceService = maintenanceService;
            DeviceExternalId = deviceExternalId;
            // Item "1" starts unconfirmed and item "2" starts confirmed, but the first checklist
            // selection clears both flags through the SelectedControl setter.
            AgreementList = new ObservableRangeCollection<CheckListDto>()
            {
                (new CheckListDto { ExternalId = "1", IsSelected = false, Text =AppResources.MaintenanceDetailPageViewModel_BakimTalimati,SecondText=AppResources.MaintenanceCreateViewModel_NiOkudumAnladim }),
                (new CheckListDto { ExternalId = "2", IsSelected = true, Text = AppResources.MaintenanceDetailPageViewModel_MalzemeListesi, SecondText = AppResources.MaintenanceCreateViewModel_NiOkudumAnladim1})
            };
            InternalSelectedControl = new ValidatableProperty<string>();
            ControlList = new ObservableRangeCollection<KeyValueDto>();
            MaintenanceCreateForPost = new MaintenanceCreateDto();
            Init();

        }

        /// <summary>
        /// Commands are created before the awaited load so bindings find them. Because this method
        /// is async void, the constructor returns before the device detail and checklist list
        /// arrive.
        /// </summary>
        public async void Init()
        {

            ApproveMaintenanceInstructionCommand = new CustomCommand(async e =>
            {

                await CurrentPage.Navigation.PopAllPopupCustom(true);
                // Closes the popups before marking item "1" confirmed. The instruction popup's
                // button is bound to this command.
                AgreementList.FirstOrDefault(x => x.ExternalId == "1").IsSelected = true;
            });

            ApproveListOfMaterialsCommand = new CustomCommand(async e =>
            {

                await CurrentPage.Navigation.PopAllPopupCustom(true);
                AgreementList.FirstOrDefault(x => x.ExternalId == "2").IsSelected = true;
            });

            // The message is attached here rather than in the constructor, next to the other
            // one-time setup.
            InternalSelectedControl.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.IndependentMaintenanceCreateViewModel_CihazBakiminiYapabilmekIcin });
            InitCommands();


            // Both fetches run through LoadData with the page loader shown; each one writes into
            // its own property.
            await LoadData(usePartialLoading: false, usePageLoading: true, GetDeviceDetail, GetControlList);
        }
        public override void InitCommands()
        {

            // A plain Command, unlike the CustomCommand instances. Its parameter is the tapped
            // CheckListDto, and any other parameter type is ignored.
            ShowInstructionPopup = new Command(async e =>
            {
                var checkList = e as CheckListDto;
                if (checkList != null)
                {
                    // Only a confirmed item reacts. For example, with item "1" confirmed, a tap
                    // sets its IsSelected to false and opens the instruction popup. Pressing that
                    // popup's button runs ApproveMaintenanceInstructionCommand, which closes the
                    // popup and sets it back to true.
                    if (!checkList.IsSelected)
                    {
                        return;
                    }
                    AgreementList.FirstOrDefault(x => x.ExternalId == checkList.ExternalId).IsSelected = false;

                    if (checkList.ExternalId == "1")
                    {
                        if (MaintenanceInstructionPopup == null)
                        {
                            MaintenanceInstructionPopup = new InformationHtmlPopup
                            {
                                HeaderText = AppResources.MaintenanceDetailPageViewModel_BakimTalimati,
                                ButtonText = AppResources.MaintenanceCreateViewModel_OkudumAnladim,
                                CancelButtonText = AppResources.ImageGallery_Vazgec
                            };
                            // The path "CheckListDetail.MaintenanceInstructions" with this view
                            // model as source updates the popup text when the detail arrives after
                            // the popup is built.
                            MaintenanceInstructionPopup.SetBinding(InformationHtmlPopup.HtmlTextProperty, new Binding(nameof(CheckListDetail) + "." + nameof(CheckListDetail.MaintenanceInstructions), source: this));
                            MaintenanceInstructionPopup.SetBinding(InformationHtmlPopup.ButtonCommandProperty, new Binding(nameof(ApproveMaintenanceInstructionCommand), source: this));
                        }

                        // Any open popup is closed first, so at most one of these popups is on the
                        // popup stack.
                        await CurrentPage.Navigation.PopAllPopupCustom(true);
                        await CurrentPage.Navigation.PushPopupAsync(MaintenanceInstructionPopup, true);
                    }

                    else if (checkList.ExternalId == "2")
                    {
                        if (ListOfMaterialsPopup == null)
                        {
                            ListOfMaterialsPopup = new InformationHtmlPopup
                            {

                                HeaderText = AppResources.MaintenanceDetailPageViewModel_MalzemeListesi,
                                ButtonText = AppResources.MaintenanceCreateViewModel_OkudumAnladim,
                                CancelButtonText = AppResources.ImageGallery_Vazgec
                            };

                            ListOfMaterialsPopup.SetBinding(InformationHtmlPopup.HtmlTextProperty, new Binding(nameof(CheckListDetail) + "." + nameof(CheckListDetail.ListOfMaterials), source: this));
                            ListOfMaterialsPopup.SetBinding(InformationHtmlPopup.ButtonCommandProperty, new Binding(nameof(ApproveListOfMaterialsCommand), source: this));
                        }


                        await CurrentPage.Navigation.PopAllPopupCustom(true);
                        await CurrentPage.Navigation.PushPopupAsync(ListOfMaterialsPopup, true);
                    }
                }
            });

            SaveCommand = new CustomCommand(async e =>
            {
                // IsRequired is set on every agreement item only at save time, before IsValid
                // calls each item's Validate.
                foreach (var item in AgreementList)
                {
                    item.IsRequired = true;
                }


                // The checklist selection is checked before the agreements, so the
                // missing-selection message takes precedence.
                if (SelectedControl != null)
                {
                    if (IsValid())
                    {
                        NavigeIndependentMaintenanceFormPage();
                    }
                    else
                    {
                        await ShowErrorInformationPopup(AppResources.MaintenanceCreateViewModel_LutfenTalimatlariOkuyupOnaylayiniz);
                    }
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.IndependentMaintenanceCreateViewModel_KontrolListesiSecmelisiniz);
                }
            });
        }
        public bool IsValid()
        {
            // Every item's Validate runs, even after the first failure, and a null list counts as
            // valid.
            bool isValid = true;
            if (AgreementList != null)
            {
                foreach (var item in AgreementList)
                {
                    if (!item.Validate())
                    {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns without navigating if the post DTO is null. CheckList is copied from the loaded
        /// detail and is null when no detail has arrived yet.
        /// </summary>
        public async void NavigeIndependentMaintenanceFormPage()
        {
            if (MaintenanceCreateForPost == null)
            {
                return;
            }
            MaintenanceCreateForPost.DeviceExternalId = DeviceExternalId;
            MaintenanceCreateForPost.CheckList = CheckListDetail?.CheckList;
            if (SelectedControl != null)
            {
                MaintenanceCreateForPost.CheckListExternalId = SelectedControl.ExternalId;
            }

            // clearStack removes this page, so going back does not return to the selection step.
            await NavigationManager.NavigateTo(new IndependentMaintenanceCreateFormPage(MaintenanceCreateForPost, DeviceDetail), clearStack: true);
        }
        public async Task GetCheckListDetail()
        {
            // Snapshot of the selection taken when the call starts. It is compared with
            // SelectedControl after the await.
            var selectedControl = SelectedControl;
            var result = await MaintenanceService.GetCheckListDetail(selectedControl.ExternalId);
            // Stale replies still go through ControlServiceResult; only their data is discarded.
            await ControlServiceResult(result);
            // A reply for a checklist that is no longer chosen is dropped.
            if (result.Success && selectedControl == SelectedControl)
            {
                if (CheckListDetail == null)
                {
                    CheckListDetail = new CheckListDetailDto();
                }
                CheckListDetail = result.Data;
            }
        }

        public async Task GetDeviceDetail()
        {
            var result = await DeviceService.GetDeviceDetail(DeviceExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Stored so that it can be passed to the form page together with the post DTO.
                DeviceDetail = result.Data;
            }
        }

        public async Task GetControlList()
        {
            var result = await MaintenanceService.GetCheckList();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Appends to the existing collection. Init is its only caller, so the list is
                // filled once per view model.
                ControlList.AddRange(result.Data);
            }
        }

    }
}
