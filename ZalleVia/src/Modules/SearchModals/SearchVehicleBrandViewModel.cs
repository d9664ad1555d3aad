/*
 * Loads vehicle brands from the vehicle service into a bindable list shown in a modal, and closes
 * that modal on a plain dismiss or after a pick, passing the picked brand to the caller's
 * callback. The constructor stores the service and callback, creates the empty list and builds the
 * commands. It then starts loading without awaiting it, so the list fills after construction has
 * returned.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Vehicles;
using ZalleVia.Utility;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using MvvmHelpers;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchVehicleBrandViewModel : BaseViewModel
    {
        #region Fields

        private Action<object> OnSelect { get; set; }
        private ObservableRangeCollection<KeyValueDto> _vehicleBrands;

        private readonly IVehicleService Service;

        #endregion Fields

        #region Propertys

        public ObservableRangeCollection<KeyValueDto> VehicleBrands
        {
            get
            {
                return _vehicleBrands;
            }
            set
            {
                _vehicleBrands = value;
                OnPropertyChanged(nameof(VehicleBrands));
            }
        }

        #endregion Propertys

        #region Commands

        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// isSelectedAction receives the chosen KeyValueDto once the modal has closed, and service
        /// supplies the brand list.
        /// </summary>
        public SearchVehicleBrandViewModel(Page currentPage, Action<object> isSelectedAction, IVehicleService service) : base(currentPage)
        {
            Service = service;

            VehicleBrands = new ObservableRangeCollection<KeyValueDto>();
            OnSelect = isSelectedAction;
            InitCommands();
            Init();
        }

        /// <summary>
        /// Returns void so the constructor can start the load without awaiting it.
        /// </summary>
        public async void Init()
        {
            await LoadData(true, true, LoadListItems);
        }

        #endregion Constructor

        #region Methods

        public override void InitCommands()
        {
            // The modal is popped before the callback runs, and a parameter that is not a
            // KeyValueDto closes the modal without calling OnSelect.
            TabbedCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();

                var keyValue = e as KeyValueDto;
                if (keyValue != null)
                    OnSelect?.Invoke(keyValue);
            });

            PopupModalCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            base.InitCommands();
        }

        #endregion Methods

        #region Helpers

        public async Task LoadListItems()
        {
            var result = await Service.GetVehicleBrands();
            // Data is appended only when result.Success is true, and existing items are kept, so a
            // second load adds to the list.
            await ControlServiceResult(result);
            if (result.Success)
                VehicleBrands.AddRange(result.Data);
        }

        #endregion Helpers
    }
}
