/*
 * Backs a modal that shows device brands in groups, loads them page by page from the device
 * service and reports the chosen brand to the rest of the app. The constructor stores the service,
 * creates the grouped collection and starts the first load. The search command later replaces the
 * filter text, resets paging and loads again through LoadListItems, which reads the shared
 * SearchText and PageNumber. Picking an item sends a "NewDeviceBrandSelect" event, then closes the
 * modal.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchDeviceBrandViewModel : BaseViewModel, IListPagination
    {
        public SearchDeviceBrandViewModel(Page currentPage, Devices.IDeviceService service) : base(currentPage)
        {
            Service = service;
            DeviceBrands = new ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>>();
            Init();
        }

        private string SearchText { get; set; }

        private ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>> _deviceBrands;
        public ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>> DeviceBrands
        {
            get => _deviceBrands;
            set
            {
                _deviceBrands = value;
                OnPropertyChanged(nameof(DeviceBrands));
            }
        }

        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ICommand SearchCommand { get; set; }

        private readonly Devices.IDeviceService Service;

        /// <summary>
        /// This method is async void, so the constructor cannot await it and returns before the
        /// first load finishes.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async e =>
            {
                // The modal closes even when the parameter is not a KeyValueDto, and in that case
                // no event is sent.
                if (e is KeyValueDto keyValue)
                    Event.Send("NewDeviceBrandSelect", keyValue);

                await NavigationManager.PopModalAsync();
            });

            PopupModalCommand = new CustomCommand(async e =>
            {
                await NavigationManager.PopModalAsync();
            });

            SearchCommand = new CustomCommand(async e =>
            {
                if (e is string newTextValue)
                {
                    StartSearch();
                    // SearchText changes only after the half-second wait, so the load below uses
                    // the text this call received.
                    await Task.Delay(500);
                    SearchText = newTextValue;
                    // Paging is reset before the load so that the new filter is not fetched at the
                    // previous query's page number.
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetDeviceBrands(SearchText, PageNumber);

            await ControlServiceResult(result);

            // On a failed result nothing is added and EndOfPage is left unchanged.
            if (result.Success)
            {
                result.CheckIsLastPage(ref EndOfPage);

                DeviceBrands.AddRange(result.Data, order => order.Value, group => group.NameSort, IsSearchRunning);
            }
        }
    }
}
