/*
 * Backs a paged, grouped person list: pages fetched from IPersonService are added into Persons,
 * and the user's permissions from IMenuService are loaded alongside the first page. A search
 * command and a PersonListRefresh event both reset pagination before reloading, and tapping an
 * item opens its detail page with the current permissions. SearchText and PageNumber are the
 * shared state that LoadListItems reads on every load.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Persons
{
    public class PersonViewModel : BaseViewModel, IListPagination
    {
        SecurityGroupDto _permission;
        ObservableRangeCollection<Utility.Grouping<string, PersonListDto>> persons;

        private string SearchText { get; set; }
        private readonly IPersonService Service;
        private readonly IMenuService MenuService;
        public SecurityGroupDto Permission
        {
            get { return _permission; }
            set { _permission = value;OnPropertyChanged(nameof(Permission)); }
        }
        public ObservableRangeCollection<Utility.Grouping<string, PersonListDto>> Persons
        {
            get { return persons; }
            set { persons = value; OnPropertyChanged(); }
        }

        public ICommand TappedCommand { get; set; }
        public ICommand SearchCommand { get; set; }
        public PersonViewModel(Page currentPage, IPersonService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            Persons = new ObservableRangeCollection<Utility.Grouping<string, PersonListDto>>();
            // IsSearchRunning stays true while the first page is fetched, and that flag is passed
            // into Persons.AddRange.
            Event.Subscribe(EventType.PersonListRefresh, async () =>
            {
                IsSearchRunning = true;
                ResetPagination();
                await LoadData(usePartialLoading: true, usePageLoading: true, LoadListItems);
                IsSearchRunning = false;
            });
            // Init is async void and cannot be awaited, so the constructor returns before any data
            // arrives.
            Init();
        }
        public async void Init()
        {
            InitCommands();
            // List items and permissions are both handed to LoadData; Permission stays null until
            // GetPermission succeeds.
            await LoadData(usePartialLoading: true, usePageLoading: true, LoadListItems, GetPermission);
        }
        public override void InitCommands()
        {
            TappedCommand = new CustomCommand(async e => {
                if (e is PersonListDto item)
                {
                    // Permission is passed as it stands at tap time, which is null if permissions
                    // have not loaded yet.
                    await NavigationManager.NavigateTo(new ConnectedPersonDetail(item.ExternalId, Permission), true);
                }
            });
            SearchCommand = new CustomCommand(async e =>
            {
                // Only a string argument starts a search; any other argument does nothing.
                if (e is string item)
                {
                    StartSearch();
                    ResetPagination();
                    // Set after the reset and before LoadData, because LoadListItems reads
                    // SearchText when it calls the service.
                    SearchText = item;
                   await LoadData(usePartialLoading: false, tasks: LoadListItems);
                    EndSearch();
                }
            });
            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            // SearchText is null until the first search, so the initial load sends a null search
            // text; the other filters keep their false defaults.
            var result =await Service.GetPersonList(SearchText, PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // EndOfPage is passed by reference so CheckIsLastPage can set it from this result.
                result.CheckIsLastPage(ref EndOfPage);
                // Items are passed with FullName and NameSort selectors and the IsSearchRunning
                // flag; nothing is cleared in this method.
                Persons.AddRange(result.Data, group => group.FullName, group => group.NameSort, IsSearchRunning);
            }
        }
        public async Task GetPermission()
        {
            var result = await MenuService.GetPermission();
            // ControlServiceResult handles the outcome first; on failure Permission keeps its
            // previous value.
            await ControlServiceResult(result);
            if (result.Success)
            {
                Permission = result.Data;
            }
        }
    }
}
