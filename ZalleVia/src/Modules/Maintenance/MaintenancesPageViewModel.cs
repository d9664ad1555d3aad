/*
 * Drives the maintenance list screen, whose two tabs are backed by child view models for
 * uncompleted and completed maintenances. A two-option filter is stored in Preferences under
 * LastSelectedMaintanenceFilter. Id 0 turns assigned-only off and Id 1 turns it on. The
 * constructor reads the saved choice before Init, so both children start with it. The filter popup
 * edits the IsSelected flags of Filters. Applying the popup saves the chosen Id and calls
 * FilterList on both children with the new flag. The tab commands only switch SelectedTabIndex,
 * whose values match the order of TabContents.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Windows.Input;
using ZalleVia.Core.ViewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZalleVia.Core.Base;
using System.Linq;
using ZalleVia.Globalization;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Acr.UserDialogs;
using ZalleVia.Entities;
using ZalleVia.Modules.Fault;
using Polly;
using ZalleVia.Core.Service;
using ZalleVia.Core;
using static ZalleVia.Helper.CacheKeys;
using MvvmHelpers;
using Autofac;

#endregion

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenancesPageViewModel : BaseViewModel
    {
        #region PROPERTIES

        public MaintenanceFilterPopup FilterPopup;
        private CompletedMaintenancesViewModel CompletedMaintenancesViewModel { get; set; }
        private UncompletedMaintenancesViewModel UncompletedMaintenancesViewModel { get; set; }
        private bool IsOnlyAssigned { get; set; }
        public List<BaseViewModel> _tabContents;
        private List<FilterDto> _filters;
        public int _selectedTabIndex;

        #endregion

        #region BINDING_PROPERTIES

        public List<BaseViewModel> TabContents
        {
            get
            {
                return _tabContents;
            }
            set
            {
                _tabContents = value;
                OnPropertyChanged("TabContents");
            }
        }

        public List<FilterDto> Filters
        {
            get
            {
                return _filters;
            }
            set
            {
                _filters = value;
                OnPropertyChanged("Filters");
            }
        }

        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        #endregion

        #region COMMANDS

        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand ResetFilterCommand { get; set; }
        public ICommand FilterListCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand CreateCommand { get; set; }
        public ICommand UncompletedCommand { get; set; }
        public ICommand CompletedCommand { get; set; }

        #endregion

        #region DI_PROPERTIES

        private readonly IMaintenanceService Service;
        private readonly IMenuService MenuService;

        #endregion

        #region CTOR

        public MaintenancesPageViewModel(Page currentPage, IMaintenanceService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            // A saved value of 1 turns assigned-only on. This must run before Init, which hands
            // IsOnlyAssigned to both child view models.
            if (Preferences.Get(LastSelectedMaintanenceFilter, 0) == 1)
            {
                IsOnlyAssigned = true;
            }
            Init();
        }

        #endregion

        #region OVERRIDE_METHODS

        public override void InitCommands()
        {
            FilterListCommand = new CustomCommand(async () =>
            {
                // Takes the Id of the option left selected in the popup and saves it, so the next
                // visit and the next popup open start from it. Any Id other than 0 means
                // assigned-only; for example, Id 1 gives true, and both children are told to
                // refilter.
                var selectedFilter = Filters.FirstOrDefault(x => x.IsSelected).Id;
                Preferences.Set(LastSelectedMaintanenceFilter, selectedFilter);
                IsOnlyAssigned = selectedFilter == 0 ? false : true;
                UncompletedMaintenancesViewModel.FilterList(IsOnlyAssigned);
                CompletedMaintenancesViewModel.FilterList(IsOnlyAssigned);
                // The children's FilterList calls are not awaited, so popups close while their
                // reloads may still be running.
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            // Only closes the popups; the saved filter and both children stay as they were.
            ResetFilterCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                // The popup is built once and reused. It is bound to this view model so its
                // bindings reach Filters and the filter commands.
                if (FilterPopup == null)
                {
                    FilterPopup = new MaintenanceFilterPopup
                    {
                        BindingContext = this
                    };
                }

                // Selection is reset from the saved preference on every open, so ticks made in an
                // earlier popup that was cancelled instead of applied are dropped.
                var selectedFilter = Preferences.Get(LastSelectedMaintanenceFilter, 0);
                foreach (var item in Filters)
                {
                    item.IsSelected = item.Id == selectedFilter;
                }

                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            CreateCommand = new CustomCommand(async (e) =>
            {
                // Navigates to a SelectDevicePage built with true; the command parameter is not
                // used.
                await NavigationManager.NavigateTo(new SelectDevicePage(true));
            });

            UncompletedCommand = new CustomCommand(() =>
            {
                // Tab indexes follow the TabContents order: 0 is the uncompleted child and 1 the
                // completed one.
                SelectedTabIndex = 0;
            });

            CompletedCommand = new CustomCommand(() =>
            {
                SelectedTabIndex = 1;
            });

            base.InitCommands();
        }

        #endregion

        #region METHODS

        public void Init()
        {
            InitCommands();
            var selectedFilter = Preferences.Get(LastSelectedMaintanenceFilter, 0);
            // Both options take IsSelected from the same saved value, so exactly one is selected
            // when that value is 0 or 1, and neither for any other value.
            Filters = new List<FilterDto>
            {
                new FilterDto{ Id = 0, Text = AppResources.MaintenancesPageViewModel_TumKayitlar, IsSelected = selectedFilter == 0},
                new FilterDto{ Id = 1, Text = AppResources.MaintenancesPageViewModel_SadeceBanaAtananlar, IsSelected = 1 == selectedFilter}
            };
            // Each child receives the current page, the assigned-only flag read in the constructor
            // and the same two services.
            UncompletedMaintenancesViewModel = new UncompletedMaintenancesViewModel(CurrentPage, IsOnlyAssigned, Service, MenuService);
            CompletedMaintenancesViewModel = new CompletedMaintenancesViewModel(CurrentPage, IsOnlyAssigned, Service, MenuService);
            TabContents = new List<BaseViewModel>
            {
                UncompletedMaintenancesViewModel,
                CompletedMaintenancesViewModel
            };
        }

        #endregion
    }
}
