/*
 * View model for a maintenance detail screen. On construction it builds its commands, then uses
 * the base LoadData helper to fetch the maintenance record for CurrentExternalId from one service
 * and the security group from the other. Both results land in properties that raise change
 * notifications, so bindings refresh once the async loads complete. Two commands show HTML popups
 * that are built on first use and bound back to this view model. Each popup's button runs
 * CancelCommand, which closes all open popups.
 */
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Modules.Menu;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceDetailPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Cached popups, null until their command first runs and then reused on every later run.
        /// </summary>
        private Templates.Popups.InformationHtmlPopup maintenanceInstructionPopup;
        private Templates.Popups.InformationHtmlPopup listOfMaterialsPopup;

        /// <summary>
        /// Set to an empty collection in the constructor; nothing in this class adds items to it.
        /// </summary>
        public ObservableRangeCollection<KeyValueDto> ControlList { get; set; }
        private MaintenanceDetailDto maintenanceDetail;
        public MaintenanceDetailDto MaintenanceDetail
        {
            get => maintenanceDetail;
            set
            {
                maintenanceDetail = value;
                OnPropertyChanged(nameof(MaintenanceDetail));
            }
        }

        public string CurrentExternalId { get; set; }

        private SecurityGroupDto _permission;
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value;
                OnPropertyChanged(nameof(Permission));
            }
        }
        public ICommand ShowListOfMaterialsPopup { get; set; }
        public ICommand ShowMaintenanceInstructionPopup { get; set; }
        public ICommand CancelCommand { get; set; }
        public IMaintenanceService MaintenanceService { get; set; }
        public IMenuService MenuService { get; set; }

        public MaintenanceDetailPageViewModel(string currentExternalId, Page currentPage, IMaintenanceService service, IMenuService menuService) : base(currentPage)
        {
            CurrentExternalId = currentExternalId;
            MaintenanceService = service;
            MenuService = menuService;
            ControlList = new ObservableRangeCollection<KeyValueDto>();
            // Init is async void, so the constructor returns before the loads finish, and
            // MaintenanceDetail and Permission may still be null right after construction.
            Init();
        }

        public async void Init()
        {
            InitCommands();
            // Both loaders are handed to the base LoadData as delegates; the two flags are
            // interpreted there.
            await LoadData(false, true,
                new Func<Task>(GetMaintenanceDetail),
                new Func<Task>(GetPermission));
        }

        public override void InitCommands()
        {
            CancelCommand = new Command(async () =>
            {
                // Closes every open popup; the popups below bind their button to this command, so
                // this is also how they are dismissed.
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowMaintenanceInstructionPopup = new Command(async e =>
            {
                if (maintenanceInstructionPopup == null)
                {
                    maintenanceInstructionPopup = new Templates.Popups.InformationHtmlPopup
                    {
                        HeaderText = AppResources.MaintenanceDetailPageViewModel_BakimTalimati,
                        ButtonText = AppResources.ImageGallery_Tamam
                    };
                    // The binding path goes through MaintenanceDetail, so the popup text updates
                    // when that property is replaced, even if the popup was opened before the load
                    // completed.
                    maintenanceInstructionPopup.SetBinding(Templates.Popups.InformationHtmlPopup.HtmlTextProperty, new Binding("MaintenanceDetail.MaintenanceInstructionText", source: this));
                    maintenanceInstructionPopup.SetBinding(Templates.Popups.InformationHtmlPopup.ButtonCommandProperty, new Binding("CancelCommand", source: this));
                }
                // Clears any popup already shown, such as the materials list, so only this one is
                // on the popup stack.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(maintenanceInstructionPopup);
            });

            ShowListOfMaterialsPopup = new Command(async e =>
            {
                if (listOfMaterialsPopup == null)
                {
                    listOfMaterialsPopup = new Templates.Popups.InformationHtmlPopup
                    {
                        HeaderText = AppResources.MaintenanceDetailPageViewModel_MalzemeListesi,
                        ButtonText = AppResources.ImageGallery_Tamam
                    };
                    // Same pattern as the instruction popup, but bound to the materials list text.
                    listOfMaterialsPopup.SetBinding(Templates.Popups.InformationHtmlPopup.HtmlTextProperty, new Binding("MaintenanceDetail.ListOfMaterials", source: this));
                    listOfMaterialsPopup.SetBinding(Templates.Popups.InformationHtmlPopup.ButtonCommandProperty, new Binding("CancelCommand", source: this));
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(listOfMaterialsPopup);

            });

        }

        public async Task GetMaintenanceDetail()
        {
            var result = await MaintenanceService.GetMaintenanceDetail(CurrentExternalId);

            // Replacing the whole object raises a single notification that refreshes every binding
            // below MaintenanceDetail, including the popups' HTML text.
            MaintenanceDetail = result.Data;
        }

        public async Task GetPermission()
        {
            var result = await MenuService.GetPermission();
            await ControlServiceResult(result);

            // Assigned only after ControlServiceResult has completed, so bindings on Permission
            // never update before that call returns.
            Permission = result.Data;

        }
    }
}
