/*
 * Backs the vehicle list screen. It loads pages of VehicleDto from IVehicleService into a bindable
 * collection and exposes commands to search, open a vehicle's detail page and start creating a new
 * one. The constructor sets the service and an empty collection before Init builds the commands
 * and starts the first load through the base class's LoadData, with LoadListItems as the callback.
 * Outside a search, each loaded page is appended to Vehicles; a search resets pagination and
 * replaces the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Vehicles.Models;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Vehicles
{
    public class VehiclesViewModel : BaseViewModel, IListPagination
    {
        private MvvmHelpers.ObservableRangeCollection<VehicleDto> _vehicles;

        private readonly IVehicleService Service;
        /// <summary>
        /// SearchText is passed to GetVehicles on every page load, so a search stays in effect for
        /// later pages until a new one replaces it.
        /// </summary>
        string SearchText { get; set; }
        public MvvmHelpers.ObservableRangeCollection<VehicleDto> Vehicles
        {
            get
            {
                return _vehicles;
            }
            set
            {
                // Replacing the whole collection raises the change notification so bound views
                // pick up the new instance.
                _vehicles = value; OnPropertyChanged(nameof(Vehicles));
            }
        }

        public ICommand SearchCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand NewVehicleCommand { get; set; }

        public VehiclesViewModel(Page currentPage, IVehicleService service) : base(currentPage)
        {
            Service = service;
            Vehicles = new MvvmHelpers.ObservableRangeCollection<VehicleDto>();
            Init();
        }

        private async void Init()
        {
            InitCommands();
            await LoadData(false, true, LoadListItems);
        }

        public override void InitCommands()
        {
            base.InitCommands();
            SearchCommand = new CustomCommand(async (e) =>
            {
                // A non-string parameter is ignored and no search runs.
                if (e is string searchText)
                {
                    StartSearch();
                    SearchText = searchText;
                    // ResetPagination runs before the reload so that PageNumber is not carried
                    // over from the previous listing.
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            DetailCommand = new CustomCommand(async (e) =>
            {
                // Anything that is not a VehicleDto, including null, leaves the command doing
                // nothing.
                var vehicle = e as VehicleDto;
                if (vehicle != null)
                {
                    await NavigationManager.NavigateTo(new VehicleDetailPage(vehicle.ExternalId), false);
                }
            });

            NewVehicleCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewVehiclePage(), true);
            });
        }

        public async Task LoadListItems()
        {
            var result = await this.Service.GetVehicles(SearchText, PageNumber);
            // The result goes to ControlServiceResult before Success is checked; nothing is added
            // when Success is false or Data is null.
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // CheckIsLastPage updates EndOfPage through ref from this result.
                result.CheckIsLastPage(ref EndOfPage);
                // While a search is running, the old rows are cleared first so the results replace
                // the list; otherwise the new page is appended.
                if (IsSearchRunning) this.Vehicles.Clear();
                this.Vehicles.AddRange(result.Data);
            }
        }
    }
}
