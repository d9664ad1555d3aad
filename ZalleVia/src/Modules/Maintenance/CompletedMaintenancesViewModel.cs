/*
 * Drives a paged list of completed maintenances. The constructor stores both services, starts with
 * an empty collection and calls Init, which builds DetailCommand and then runs LoadData with
 * LoadListItems and GetPermission. FilterList changes the assigned-only flag, resets pagination
 * and reloads. While that reload runs, LoadListItems replaces the list instead of appending the
 * fetched page. Each fetch passes the current PageNumber and updates EndOfPage from the result.
 */
using ZalleVia.Core;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Utility;
using ZalleVia.Modules.Menu;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Maintenance
{
    public class CompletedMaintenancesViewModel : BaseViewModel, IListPagination
    {
        SecurityGroupDto _permission;
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value ;
                OnPropertyChanged(nameof(Permission));
            }
        }
        ObservableRangeCollection<MaintenanceDto> _maintenances;
        public ObservableRangeCollection<MaintenanceDto> Maintenances
        {
            get => _maintenances;
            set
            {
                _maintenances = value ;
                OnPropertyChanged(nameof(Maintenances));
            }
        }
        public ICommand DetailCommand { get; set; }

        /// <summary>
        /// True only while FilterList is running, so that LoadListItems clears old rows before
        /// adding the filtered page.
        /// </summary>
        private bool IsFilterRunning { get; set; }
        private bool IsOnlyAssigned { get; set; }
        private readonly IMaintenanceService Service;
        private readonly IMenuService MenuService;

        public CompletedMaintenancesViewModel(Page currentPage,bool isOnlyAssigned, IMaintenanceService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            Maintenances = new ObservableRangeCollection<MaintenanceDto>();
            IsOnlyAssigned = isOnlyAssigned;
            Init();
        }
        public async void Init()
        {
            InitCommands();

            await LoadData(false, true, LoadListItems, GetPermission);
        }
        public override void InitCommands()
        {
            // Parameters that are not a MaintenanceDto are ignored; a match opens its detail page
            // by ExternalId.
            DetailCommand = new Command(async (e) =>
            {
                if (e is MaintenanceDto maintenance)
                    await NavigationManager.NavigateTo(new MaintenanceDetailPage(maintenance.ExternalId), true);
            });
        }
        public async void FilterList(bool isOnlyAssigned)
        {
            IsFilterRunning = true;
            IsOnlyAssigned = isOnlyAssigned;
            // Pagination is reset before loading, so the filtered query does not go on from the
            // previous filter's page position.
            ResetPagination();
            await LoadData(true, false, LoadListItems);
            IsFilterRunning = false;
        }
        public async Task LoadListItems()
        {
            // The request carries the current assigned-only flag and page number.
            var result = await Service.GetMaintenances(true, IsOnlyAssigned, PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // The result writes the last-page state straight into EndOfPage through the
                // reference.
                result.CheckIsLastPage(ref EndOfPage);
                // Outside a filter run, each new page is appended to the rows already shown.
                if(IsFilterRunning)
                    Maintenances.Clear();
                Maintenances.AddRange(result.Data);
            }
        }
        public async Task GetPermission()
        {
            var result = await MenuService.GetPermission();
            // If the call fails, Permission keeps its previous value.
            await ControlServiceResult(result);
            if (result.Success)
            {
                Permission = result.Data;
            }
        }
    }
}
