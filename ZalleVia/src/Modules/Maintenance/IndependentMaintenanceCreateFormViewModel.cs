/*
 * Finishes an independent maintenance. It holds the maintenance DTO and the device detail handed
 * over by IndependentMaintenanceCreateViewModel, and exposes a save command. Saving first asks the
 * DTO to validate its checklist, then requires at least one image, and only then posts the DTO
 * through the maintenance service inside LoadData. A successful post resets navigation to the
 * root, pushes the maintenances page and shows a two-second success toast.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class IndependentMaintenanceCreateFormViewModel : BaseViewModel
    {
        /// <summary>
        /// Injected service whose only use here is posting MaintenanceDetail in Save.
        /// </summary>
        private readonly IMaintenanceService MaintenanceService;

        private MaintenanceCreateDto maintenanceDetail;

        public MaintenanceCreateDto MaintenanceDetail
        {
            get => maintenanceDetail; set
            {
                maintenanceDetail = value;
                OnPropertyChanged(nameof(MaintenanceDetail));
            }
        }

        private DeviceDetailDto deviceDetail;

        public DeviceDetailDto DeviceDetail
        {
            get => deviceDetail; set
            {
                deviceDetail = value;
                OnPropertyChanged(nameof(DeviceDetail));
            }
        }

        public ICommand SaveCommand { get; set; }

        public IndependentMaintenanceCreateFormViewModel(Page currentPage, IMaintenanceService service, MaintenanceCreateDto maintenance, DeviceDetailDto deviceDetail) : base(currentPage)
        {
            MaintenanceService = service;
            // Both properties are set before Init runs; the save command reads them when it
            // executes, not when it is created.
            MaintenanceDetail = maintenance;
            DeviceDetail = deviceDetail;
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

                // Checklist validation runs first, so if both checks fail the user sees only the
                // checklist message. A missing image shows its own message and returns without
                // saving.
                if (Validate())
                {
                    if (!MaintenanceDetail.ImageBytes.Any())
                    {
                        await ShowErrorInformationPopup(AppResources.IndependentMaintenanceCreateFormViewModel_LutfenFotografEkleyiniz); return;
                    }

                    // Going by the named arguments used in the other view model, this turns
                    // partial loading on and the page loader off while Save runs.
                    await LoadData(true, false, Save);
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.IndependentMaintenanceCreateFormViewModel_LutfenYapilacakKontrolleriIsaretleyiniz);
                }

            });
        }

        private bool Validate()
        {
            return maintenanceDetail.ValidateCheckList();
        }

        private async Task Save()
        {
            var result = await MaintenanceService.Create(MaintenanceDetail);

            // Failed results also pass through ControlServiceResult before the success check, and
            // navigation happens only when the post succeeded.
            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new MaintenancesPage(), false);
                ShowSuccessToast(AppResources.IndependentMaintenanceCreateFormViewModel_BakimIslemiTamamlandi, TimeSpan.FromSeconds(2));
            }
        }
    }
}
