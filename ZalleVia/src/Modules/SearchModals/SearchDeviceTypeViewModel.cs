/*
 * Backs a modal that lists device types fetched page by page from IDeviceService, filtered by the
 * current search text. The constructor calls Init, which builds the commands and then loads the
 * first page through LoadListItems. SearchCommand stores the new text, resets pagination and
 * reloads the same way. Selecting an item publishes it as a "NewDeviceTypeSelect" event and closes
 * the modal.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Modules.Devices;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchDeviceTypeViewModel : ZalleVia.Core.ViewModel.BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>> _deviceTypes;

        private readonly IDeviceService Service;
        /// <summary>
        /// Null until the first search, so the initial load passes a null search text to the
        /// service.
        /// </summary>
        private string SearchText { get; set; }

        public ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>> DeviceTypes
        {
            get { return _deviceTypes; }
            set
            {
                _deviceTypes = value;
                OnPropertyChanged("DeviceTypes");
            }
        }

        public System.Windows.Input.ICommand TabbedCommand { get; set; }

        public System.Windows.Input.ICommand PopupModalCommand { get; set; }

        public System.Windows.Input.ICommand SearchCommand { get; set; }

        public SearchDeviceTypeViewModel(Page currentPage, IDeviceService service) : base(currentPage)
        {
            Service = service;

            DeviceTypes = new ObservableRangeCollection<Utility.Grouping<string, KeyValueDto>>();

            Init();
        }

        /// <summary>
        /// Because Init is async void, the constructor returns before the first page arrives, and
        /// callers cannot await it.
        /// </summary>
        public async void Init()
        {
            InitCommands();

            await LoadData(usePartialLoading: true, usePageLoading: true, tasks: LoadListItems);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                var selectedItem = e as KeyValueDto;

                // A null or non-KeyValueDto parameter sends no event, but the modal is still
                // closed.
                if (selectedItem != null)
                    Event.Send("NewDeviceTypeSelect", selectedItem);

                await NavigationManager.PopModalAsync();
            });

            PopupModalCommand = new CustomCommand(async (e) => await NavigationManager.PopModalAsync());
            SearchCommand = new CustomCommand(async (e) =>
            {
                var searchText = e as string;

                // Only a string parameter starts a search; anything else leaves the list
                // unchanged.
                if (searchText != null)
                {
                    StartSearch();

                    await Task.Delay(500);

                    SearchText = searchText;
                    // Reset after SearchText is set and before reloading, so the next
                    // LoadListItems call queries with the new text from the reset page.
                    ResetPagination();

                    await LoadData(usePartialLoading: false, usePageLoading: false, tasks: LoadListItems);

                    EndSearch();
                }
            });

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetDeviceTypes(SearchText, PageNumber);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by ref so the result can mark that no further pages remain.
                result.CheckIsLastPage(ref EndOfPage);

                DeviceTypes.AddRange(result.Data, order => order.Value, group => group.NameSort, IsSearchRunning);
            }
        }
    }
}
