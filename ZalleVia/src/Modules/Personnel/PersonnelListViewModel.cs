/*
 * Drives a grouped, paged personnel list. The constructor creates the empty collection and starts
 * Init, which sets up the commands and loads the first page together with the user's menu
 * permission. A search stores the text, resets paging and reloads through LoadListItems. Selecting
 * an entry opens PersonnelDetail with the loaded Permission. Each page of results is appended to
 * Personnels with PersonnelFullName and NameSort selectors, and EndOfPage is updated from the
 * response.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Personnel
{
    public class PersonnelListViewModel : BaseViewModel, IListPagination
    {
        public PersonnelListViewModel(Page currentPage, IPersonnelService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            // Created before Init runs, so that LoadListItems always has a collection to append
            // to.
            Personnels = new MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonnelDto>>();
            Init();
        }

        private SecurityGroupDto _permission;
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value;
                OnPropertyChanged(nameof(Permission));
            }
        }

        private MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonnelDto>> _personnels;
        public MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonnelDto>> Personnels
        {
            get => _personnels;
            set
            {
                _personnels = value;
                OnPropertyChanged(nameof(Personnels));
            }
        }
        private readonly IPersonnelService Service;
        private readonly IMenuService MenuService;
        private string SearchText { get; set; }

        /// <summary>
        /// The constructor does not await this, so the list and Permission fill in only after
        /// construction has returned.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            // Only this first load passes GetPermission; the search path passes only
            // LoadListItems, so Permission is fetched once per view model.
            await LoadData(true, true,
                LoadListItems, GetPermission);
        }

        public override void InitCommands()
        {
            SearchCommand = new CustomCommand(async e =>
            {
                // A parameter that is not a string is ignored, so the command does nothing unless
                // the view passes the search text.
                if (e is string text)
                {
                    StartSearch();
                    // SearchText must be set before ResetPagination and the reload, so that
                    // LoadListItems queries the new text from the reset page number.
                    SearchText = text;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            TabbedCommand = new CustomCommand(async e =>
            {
                if (e is PersonnelDto selectedPersonnel)
                {
                    // Passes Permission as it stands now; it remains null until GetPermission has
                    // succeeded.
                    await NavigationManager.NavigateTo(new PersonnelDetail(selectedPersonnel, Permission), true);
                }
            });

            base.InitCommands();
        }
        public ICommand SearchCommand { get; set; }
        public ICommand TabbedCommand { get; set; }

        public async Task GetPermission()
        {
            var response = await MenuService.GetPermission();
            // The result is handed to ControlServiceResult even on failure, but Permission is
            // replaced only on success, so a failed call keeps the earlier value.
            await ControlServiceResult(response);

            if (response.Success)
            {
                Permission = response.Data;
            }
        }

        public async Task LoadListItems()
        {
            // SearchText is null until the first search, and PageNumber comes from the base
            // pagination state.
            var response = await Service.GetPersonnels(SearchText, PageNumber);
            await ControlServiceResult(response);

            if (response.Success)
            {
                // EndOfPage is passed by ref so that CheckIsLastPage can set the shared pagination
                // flag directly.
                response.CheckIsLastPage(ref EndOfPage);
                // Results are appended, not replaced, so earlier pages stay in the list until a
                // search resets it; IsSearchRunning is passed through to AddRange.
                Personnels.AddRange(response.Data, personnel => personnel.PersonnelFullName, personnel => personnel.NameSort, IsSearchRunning, false);
            }
        }
    }
}
