/*
 * Drives the form that completes a maintenance record. The constructor stores the service, detail
 * and external id, creates an empty post DTO and builds the save command. Saving needs a checklist
 * that passes validation and at least one attached image, and shows an error popup otherwise. When
 * both checks pass, Save runs through LoadData, copies the device id, external id and checklist
 * into the DTO and sends it with Update. On success it returns to a fresh maintenances page and
 * shows a toast.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceCreateFormPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Save sets only the ids and checklist on this DTO, so its ImageBytes must already hold
        /// images when the save command runs.
        /// </summary>
        public MaintenanceCreateDto MaintenanceCreateForPost { get; set; }
        MaintenanceDetailDto maintenanceDetail;

        public MaintenanceDetailDto MaintenanceDetail
        {
            get { return maintenanceDetail; }
            set
            {
                // Raises the change notification so that bound views refresh when a new detail is
                // assigned.
                maintenanceDetail = value; OnPropertyChanged("MaintenanceDetail");
            }
        }
        readonly IMaintenanceService MaintenanceService;
        string CurrentExternalId { get; set; }
        public ICommand SaveCommand { get; set; }

        public MaintenanceCreateFormPageViewModel(Page currentPage, IMaintenanceService service, MaintenanceDetailDto maintenance, string externalId) : base(currentPage)
        {
            this.MaintenanceService = service;
            MaintenanceDetail = maintenance;
            this.CurrentExternalId = externalId;
            MaintenanceCreateForPost = new MaintenanceCreateDto();
            Init();
        }

        public void Init()
        {
            InitCommands();
        }

        public override void InitCommands()
        {
            SaveCommand = new CustomCommand(async e =>
            {
                if (Validate())
                {
                    // The image check runs only after the checklist passes, so a failing checklist
                    // shows its own error first.
                    if (!MaintenanceCreateForPost.ImageBytes.Any())
                    {
                        await ShowErrorInformationPopup(AppResources.IndependentMaintenanceCreateFormViewModel_LutfenFotografEkleyiniz);
                    }
                    else
                    {
                        await LoadData(true, false,
                      Save
                      );
                    }
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.IndependentMaintenanceCreateFormViewModel_LutfenYapilacakKontrolleriIsaretleyiniz);
                }
            });
        }

        bool Validate()
        {
            // A null detail counts as invalid, which leads to the checklist error popup.
            return maintenanceDetail != null && maintenanceDetail.ValidateCheckList();
        }

        async Task Save()
        {
            // Without device details, DeviceExternalId is left at whatever value the DTO already
            // holds.
            if (MaintenanceDetail?.DeviceDetail != null)
            {
                MaintenanceCreateForPost.DeviceExternalId = MaintenanceDetail.DeviceDetail.ExternalId;
            }
            MaintenanceCreateForPost.ExternalId = CurrentExternalId;
            if(MaintenanceDetail != null)
            {
                MaintenanceCreateForPost.CheckList = MaintenanceDetail.CheckList;
            }
            var result = await MaintenanceService.Update(MaintenanceCreateForPost);
            // The result goes to ControlServiceResult before Success is checked, and a failed
            // result skips the navigation and the toast.
            await ControlServiceResult(result);

            if (result.Success)
            {
                // Navigation to the list page happens first, and then a success toast is shown for
                // two seconds.
                await NavigationManager.PopToRootAndPushAsync(new MaintenancesPage());
                ShowSuccessToast(AppResources.IndependentMaintenanceCreateFormViewModel_BakimIslemiTamamlandi, TimeSpan.FromSeconds(2));
            }
        }
    }
}
