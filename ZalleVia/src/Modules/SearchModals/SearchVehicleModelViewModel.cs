/*
 * Lists the vehicle models of one brand in a modal and hands the chosen model back to the caller.
 * The constructor stores the service, the brand id and the selection callback, builds the
 * commands, and then starts the load without awaiting it, so it returns before any data arrives.
 * The load asks the service for the brand's models and appends them to the bound collection.
 * Tapping an item closes the modal before the callback runs, and the popup command only closes it.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Vehicles;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchVehicleModelViewModel : BaseViewModel
    {
        #region Members

        private ObservableRangeCollection<KeyValueDto> _vehicleModels;
        private string _vehicleBrandExternalId;
        private readonly IVehicleService Service;
        /// <summary>
        /// Receives the tapped KeyValueDto; when null, a tap just closes the modal.
        /// </summary>
        private Action<object> OnSelect { get; set; }

        #endregion

        #region Properties

        public ObservableRangeCollection<KeyValueDto> VehicleModels
        {
            get => _vehicleModels;
            set
            {
                _vehicleModels = value;
                OnPropertyChanged(nameof(VehicleModels));
            }
        }

        public string VehicleBrandExternalId
        {
            get => _vehicleBrandExternalId;
            set
            {
                _vehicleBrandExternalId = value;
                OnPropertyChanged(nameof(VehicleBrandExternalId));
            }
        }

        public ICommand TabbedCommand { get; set; }

        public ICommand PopupModalCommand { get; set; }

        #endregion



        #region Ctor

        public SearchVehicleModelViewModel(Page currentPage, string vehicleBrandExternalId, Action<object> isSelectedAction, IVehicleService service) : base(currentPage)
        {
            Service = service;
            VehicleModels = new ObservableRangeCollection<KeyValueDto>();
            VehicleBrandExternalId = vehicleBrandExternalId;
            OnSelect = isSelectedAction;
            InitCommands();
            // Runs after InitCommands, so the commands already exist while models are loading.
            Init();
        }

        #endregion



        #region Methods

        /// <summary>
        /// ViewModel'i init eden metot.
        /// </summary>
        public async void Init()
        {
            await LoadData(true, true, () => LoadListItems());
        }

        /// <summary>
        /// Command'leri init eden metot.
        /// </summary>
        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();
                // An argument that is not a KeyValueDto closes the modal without calling back.
                var data = e as KeyValueDto;
                if (data != null)
                    OnSelect?.Invoke(data);
            });
            PopupModalCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });
            base.InitCommands();
        }

        /// <summary>
        /// liste objelerini apiden çeken metot.
        /// </summary>
        /// <returns></returns>
        public async Task LoadListItems()
        {
            var result = await Service.GetVehicleModels(VehicleBrandExternalId);

            // Called for failed results too; only a successful result adds items below.
            await ControlServiceResult(result);

            if (result.Success)
            {
                // AddRange appends rather than replaces, so calling this again would duplicate
                // entries in the collection.
                VehicleModels.AddRange(result.Data);
            }
        }

        #endregion
    }
}
