/*
 * Drives a faults screen with two tabs, uncompleted and completed faults, plus a filter that
 * switches between all records and only those created by the current user. The chosen filter id is
 * kept in Preferences under one key. The constructor reads it to seed the filter list and both tab
 * view models. FilterListCommand writes it and passes the new flag to both tabs.
 * ShowFilterPopupCommand reads it again before opening the popup.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Utility;
using Autofac;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Fault
{
    public class FaultsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on the first show and then reused; its BindingContext is this view model, so the
        /// popup binds to Filters and the popup commands.
        /// </summary>
        public FaultFilterPopup FilterPopup;

        private bool IsOnlyCreatedByMe { get; set; }
        private UncompletedFaultsViewModel UncompletedFaultsViewModel { get; set; }
        private CompletedFaultsViewModel CompletedFaultsViewModel { get; set; }
        private List<BaseViewModel> _tabContents;
        public List<BaseViewModel> TabContents
        {
            get { return _tabContents; }
            set { _tabContents = value; OnPropertyChanged(); }
        }

        private List<FilterDto> _filters;
        public List<FilterDto> Filters
        {
            get { return _filters; }
            set { _filters = value; OnPropertyChanged(); }
        }

        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { _selectedTabIndex = value; OnPropertyChanged(); }
        }

        //Komutlar
        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand FilterListCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand CreateCommand { get; set; }
        public ICommand UncompletedCommand { get; set; }
        public ICommand CompletedCommand { get; set; }
        public ICommand DetailCommand { get; set; }

        public FaultsPageViewModel(Page currentPage, IFaultService service) : base(currentPage)
        {
			// A missing preference yields 0 (all records); only a stored 1 turns on the
			// created-by-me filter here.
			int filter = Preferences.Get(CacheKeys.LastSelectedFaultFilter, 0);
			IsOnlyCreatedByMe = filter == 1;

			Filters = new List<FilterDto>()
			{
				new FilterDto{ Id = 0, Text = AppResources.MaintenancesPageViewModel_TumKayitlar, IsSelected = !IsOnlyCreatedByMe},
				new FilterDto{ Id = 1, Text = AppResources.FaultsPageViewModel_BenimOlusturduklarim, IsSelected = IsOnlyCreatedByMe}
			};

            // The command lambdas read the tab view model properties only when they execute, so
            // the properties can be assigned after this call.
            InitCommands();
            UncompletedFaultsViewModel = new UncompletedFaultsViewModel(CurrentPage, IsOnlyCreatedByMe, service);
            CompletedFaultsViewModel = new CompletedFaultsViewModel(CurrentPage, IsOnlyCreatedByMe, service);

            TabContents = new List<BaseViewModel>()
            {
                UncompletedFaultsViewModel,
                CompletedFaultsViewModel
            };
        }

        public override void InitCommands()
        {
            CreateCommand = new CustomCommand(async e =>
            {
                await NavigationManager.NavigateTo(new SelectDevicePage(false), true);
            });

            // Index 0 matches the position of UncompletedFaultsViewModel in TabContents, and 1
            // matches CompletedFaultsViewModel.
            UncompletedCommand = new CustomCommand(() =>
            {
                SelectedTabIndex = 0;
            });

            CompletedCommand = new CustomCommand(() =>
            {
                SelectedTabIndex = 1;
            });

            DetailCommand = new CustomCommand(async e =>
            {
                // The command parameter is used only when it is a Models.FaultDto; for any other
                // value or null, nothing happens.
                var item = e as Models.FaultDto;
                if (item != null)
                {
                    await NavigationManager.NavigateTo(new CreateFaultPage(item.ExternalId, true), true);
                }
            });

            FilterListCommand = new CustomCommand(async () =>
             {
                 // The first selected entry wins. Any non-zero id counts as created-by-me here,
                 // while the constructor tests for exactly 1.
                 int selectedFilterId = Filters.FirstOrDefault(x => x.IsSelected).Id;
				 Preferences.Set(CacheKeys.LastSelectedFaultFilter, selectedFilterId);

				 IsOnlyCreatedByMe = selectedFilterId != 0;
                 UncompletedFaultsViewModel.FilterList(IsOnlyCreatedByMe);
                 CompletedFaultsViewModel.FilterList(IsOnlyCreatedByMe);
                 // The popup closes only after both tabs have received the new flag.
                 await CurrentPage.Navigation.PopAllPopupCustom();
             });

            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                if (FilterPopup == null)
                {
                    FilterPopup = new FaultFilterPopup
                    {
                        BindingContext = this
                    };
                }
                // Re-reading the stored id discards selections toggled in a popup that was
                // cancelled, so the popup always reopens on the last applied filter.
                int selectedFilterId = Preferences.Get(CacheKeys.LastSelectedFaultFilter, 0);

				foreach (var filter in Filters)
                {
                    filter.IsSelected = filter.Id == selectedFilterId;
                }

                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            base.InitCommands();
        }
    }
}
