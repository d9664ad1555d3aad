/*
 * Runs a check screen that comes before the maintenance creation form. It loads the maintenance
 * detail for one external id and lists two checklist items. Each item opens a popup that shows
 * HTML from the detail: the instruction text for one, the materials list for the other. Tapping a
 * selected item clears it and opens its popup, and the popup's confirm button selects the item
 * again. Save makes every item required and validates them all. It then either opens the form page
 * with the loaded detail or shows an error popup.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Templates.Popups;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceCreateViewModel : BaseViewModel
    {
        private MaintenanceDetailDto maintenanceDetail;
        public MaintenanceDetailDto MaintenanceDetail { get => maintenanceDetail; set { maintenanceDetail = value; OnPropertyChanged(nameof(MaintenanceDetail)); } }

        private List<CheckListDto> _agreementList;
        public List<CheckListDto> AgreementList { get => _agreementList; set { _agreementList = value; OnPropertyChanged(nameof(AgreementList)); } }
        public ICommand SaveCommand { get; set; }
        public ICommand ApproveListOfMaterialsCommand { get; set; }
        public ICommand ApproveMaintenanceInstructionCommand { get; set; }
        public ICommand ShowInstructionPopup { get; set; }

        InformationHtmlPopup MaintenanceInstructionPopup;
        InformationHtmlPopup ListOfMaterialsPopup;



        private string CurrentExternalId { get; set; }
        private readonly IMaintenanceService MaintenanceService;
        public MaintenanceCreateViewModel(string currentExternalId, Page currentPage, IMaintenanceService service) : base(currentPage)
        {
            this.CurrentExternalId = currentExternalId;
            MaintenanceService = service;
            // The ExternalId values "1" and "2" are the keys the commands below use to choose a
            // popup and to re-select an item, so they must match here.
            AgreementList = new List<CheckListDto>()
            {
                new CheckListDto(){ExternalId="1",Text= AppResources.MaintenanceDetailPageViewModel_BakimTalimati,SecondText= AppResources.MaintenanceCreateViewModel_NiOkudumAnladim },
                new CheckListDto(){ExternalId="2",Text= AppResources.MaintenanceDetailPageViewModel_MalzemeListesi,SecondText= AppResources.MaintenanceCreateViewModel_NiOkudumAnladim1 },
            };
            // Init is async void, so the constructor returns before loading finishes, and
            // MaintenanceDetail stays null until GetMaintenanceDetail assigns it.
            Init();
        }


        public async void Init()
        {
            InitCommands();
            await LoadData(false, true, GetMaintenanceDetail);
        }

        public override void InitCommands()
        {
            // A tap acts only on an item that is currently selected. It clears the selection and
            // opens the popup, so the item becomes selected again only through the popup's confirm
            // command.
            ShowInstructionPopup = new Command(async (e) =>
            {
                var checkList = e as CheckListDto;
                if (checkList != null)
                {
                    if (!checkList.IsSelected)
                        return;
                    // The matching entry in AgreementList is found by ExternalId rather than by
                    // assuming it is the same object as the command parameter.
                    AgreementList.FirstOrDefault(x => x.ExternalId == checkList.ExternalId).IsSelected = false;
                    if (checkList.ExternalId == "1")
                    {
                        // Each popup is built on first use and reused on later taps.
                        if (MaintenanceInstructionPopup == null)
                        {
                            MaintenanceInstructionPopup = new InformationHtmlPopup()
                            {
                                HeaderText = AppResources.MaintenanceDetailPageViewModel_BakimTalimati,
                                ButtonText = AppResources.MaintenanceCreateViewModel_OkudumAnladim,
                                CancelButtonText = AppResources.ImageGallery_Vazgec,
                                ButtonCommand = ApproveMaintenanceInstructionCommand
                            };
                            // The binding updates the popup's HTML from
                            // MaintenanceDetail.MaintenanceInstructionText, so the text still
                            // appears if the detail loads after the popup is built.
                            MaintenanceInstructionPopup.SetBinding(InformationHtmlPopup.HtmlTextProperty, new Binding(nameof(MaintenanceDetail) + "." + nameof(MaintenanceDetail.MaintenanceInstructionText), source: this));
                        }
                        // Open popups are closed first, so at most one of these popups is shown at
                        // a time.
                        await this.CurrentPage.Navigation.PopAllPopupCustom();
                        await CurrentPage.Navigation.PushPopupAsync(MaintenanceInstructionPopup);
                    }
                    else if (checkList.ExternalId == "2")
                    {
                        if (ListOfMaterialsPopup == null)
                        {
                            ListOfMaterialsPopup = new InformationHtmlPopup()
                            {
                                HeaderText = AppResources.MaintenanceDetailPageViewModel_MalzemeListesi,
                                ButtonText = AppResources.MaintenanceCreateViewModel_OkudumAnladim,
                                CancelButtonText = AppResources.ImageGallery_Vazgec,
                                ButtonCommand = ApproveListOfMaterialsCommand
                            };
                            // Bound the same way, to MaintenanceDetail.ListOfMaterials.
                            ListOfMaterialsPopup.SetBinding(InformationHtmlPopup.HtmlTextProperty, new Binding(nameof(MaintenanceDetail) + "." + nameof(MaintenanceDetail.ListOfMaterials), source: this));
                        }
                        await this.CurrentPage.Navigation.PopAllPopupCustom();
                        await CurrentPage.Navigation.PushPopupAsync(ListOfMaterialsPopup);
                    }
                }
            });

            ApproveMaintenanceInstructionCommand = new CustomCommand(async (e) =>
            {
                await this.CurrentPage.Navigation.PopAllPopupCustom();
                // Confirming the instruction popup selects item "1", which is the state IsValid
                // later checks through Validate.
                AgreementList.FirstOrDefault(x => x.ExternalId == "1").IsSelected = true;
            });
            ApproveListOfMaterialsCommand = new CustomCommand(async (e) =>
            {
                await this.CurrentPage.Navigation.PopAllPopupCustom();
                AgreementList.FirstOrDefault(x => x.ExternalId == "2").IsSelected = true;
            });

            SaveCommand = new CustomCommand(async (e) =>
            {
                // Items become required only when the user first tries to save, and the flag then
                // stays set.
                foreach (var check in AgreementList)
                {
                    check.IsRequired = true;
                }

                if (IsValid())
                {
                    NavigeMaintenanceFormPage();
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.MaintenanceCreateViewModel_LutfenTalimatlariOkuyupOnaylayiniz);
                }
            });
        }

        /// <summary>
        /// Every item is validated, with no stop at the first failure, and a null list counts as
        /// valid. For example, with item "1" confirmed and item "2" not, the result is false.
        /// </summary>
        public bool IsValid()
        {
            var isValid = true;
            if (AgreementList != null)
            {
                foreach (var item in AgreementList)
                {
                    if (!item.Validate())
                        isValid = false;
                }
            }
            return isValid;
        }

        public async void NavigeMaintenanceFormPage()
        {
            // The form page receives the loaded detail and the same external id that was used to
            // fetch it.
            await NavigationManager.NavigateTo(new MaintenanceCreateFormPage(MaintenanceDetail, CurrentExternalId));
        }
        public async Task GetMaintenanceDetail()
        {
            var result = await MaintenanceService.GetMaintenanceDetail(CurrentExternalId);
            // ControlServiceResult sees the result first, and then Data is assigned, whatever that
            // check found.
            await ControlServiceResult(result);
            this.MaintenanceDetail = result.Data;
        }
    }
}
