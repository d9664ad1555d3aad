/*
 * Loads the uncompleted maintenance list page by page, filtered by an assigned-only flag, and
 * fetches a permission record from the menu service. Construction starts Init without waiting for
 * it. Init builds DetailCommand and runs LoadData with both LoadListItems and GetPermission.
 * FilterList changes the flag, resets pagination and reloads through the same LoadListItems. It
 * uses IsFilterRunning to make that load replace the rows instead of appending to them.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Windows.Input;
using ZalleVia.Core.ViewModel;
using ZalleVia.Core.Service;
using MvvmHelpers;
using System.Threading.Tasks;
using ZalleVia.Modules.Menu;
using ZalleVia.Entities;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Utility;
using Xamarin.Forms;
using ZalleVia.Core;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using Autofac;

#endregion

namespace ZalleVia.Modules.Maintenance
{
    public class UncompletedMaintenancesViewModel : BaseViewModel, IListPagination
    {
        #region PROPERTIES

        private bool IsFilterRunning { get; set; }
        private bool IsOnlyAssigned { get; set; }

        private SecurityGroupDto _permission;
        private ObservableRangeCollection<MaintenanceDto> _maintenances;

        #endregion

        #region BINDING_PROPERTIES

        public SecurityGroupDto Permission
        {
            get
            {
                return _permission;
            }
            set
            {
                _permission = value;
                OnPropertyChanged("Permission");
            }
        }

        public ObservableRangeCollection<MaintenanceDto> Maintenances
        {
            get
            {
                return _maintenances;
            }
            set
            {
                _maintenances = value;
                OnPropertyChanged("Maintenances");
            }
        }

        public ICommand DetailCommand { get; set; }

        #endregion

        #region DI_PROPERTIES

        private readonly IMaintenanceService Service;
        private readonly IMenuService MenuService;

        #endregion

        #region CTOR

        public UncompletedMaintenancesViewModel(Page currentPage, bool isOnlyAssigned, IMaintenanceService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            // The collection must exist before Init, because LoadListItems adds to it instead of
            // replacing it. IsOnlyAssigned is also set first, because the first load reads it.
            Maintenances = new ObservableRangeCollection<MaintenanceDto>();
            IsOnlyAssigned = isOnlyAssigned;
            Init();
        }

        #endregion

        #region METHODS

        public async void Init()
        {
            InitCommands();
            await LoadData(false, true, 
                  LoadListItems
                , GetPermission
                );
        }

        public override void InitCommands()
        {
            DetailCommand = new Command(async (e) =>
            {
                // A parameter that is not a MaintenanceDto, including null, is ignored. Otherwise
                // the item's ExternalId opens a MaintenanceCreatePage.
                var maintenance = e as MaintenanceDto;
                if (maintenance != null)
                {
                    await NavigationManager.NavigateTo(new MaintenanceCreatePage(maintenance.ExternalId));
                }
            });
        }

        public async void FilterList(bool isOnlyAssigned)
        {
            // The flag is raised before the reload and cleared after it, so only a filter reload
            // clears the list. ResetPagination runs before the load so the request uses the reset
            // page state.
            IsFilterRunning = true;
            IsOnlyAssigned = isOnlyAssigned;
            ResetPagination();

            await LoadData(true, true, LoadListItems
              );
            IsFilterRunning = false;
        }

        public async Task LoadListItems()
        {
            // ControlServiceResult is awaited for every result, successful or not, before any data
            // is used.
            var result = await Service.GetMaintenances(false, IsOnlyAssigned, PageNumber);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by reference so the result can update it.
                result.CheckIsLastPage(ref EndOfPage);

                // A filter reload clears the old rows first; otherwise each new page is appended
                // to the rows already shown.
                if (IsFilterRunning)
                {
                    Maintenances.Clear();
                }

                Maintenances.AddRange(result.Data, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            }
        }

        public async Task GetPermission()
        {
            // Permission stays unchanged when the call fails.
            var result = await MenuService.GetPermission();
            await ControlServiceResult(result);
            if (result.Success)
            {
                Permission = result.Data;
            }
        }

        #endregion
    }
}
