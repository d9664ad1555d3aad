/*
 * Drives a paged, searchable contact list grouped into sections. Init builds the commands and then
 * loads the first page and the permission set through the base LoadData. Searching stores the
 * text, resets paging and reloads, while LoadListItems appends each page from IContactService into
 * Contacts. Tapping a contact opens its detail page with the loaded Permission.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace ZalleVia.Modules.Contacts
{
    public class ContactListViewModel : BaseViewModel, IListPagination
    {

        private SecurityGroupDto _permission;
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

        private MvvmHelpers.ObservableRangeCollection<Grouping<string, ContactDto>> _contacts;
        public MvvmHelpers.ObservableRangeCollection<Grouping<string, ContactDto>> Contacts
        {
            get
            {
                return _contacts;
            }
            set
            {
                _contacts = value;
                OnPropertyChanged("Contacts");
            }
        }

        public ICommand SearchCommand { get; set; }

        public ICommand TabbedCommand { get; set; }

        private string SearchText { get; set; }

        private readonly IContactService Service;
        private readonly IMenuService MenuService;
        public ContactListViewModel(Page currentPage, IContactService service, IMenuService menuService)
            : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            // Contacts must exist before Init runs, since LoadListItems appends into it.
            Contacts = new MvvmHelpers.ObservableRangeCollection<Grouping<string, ContactDto>>();

            Init();
            
        }
        /// <summary>
        /// async void, so the constructor does not wait for it and loading finishes after
        /// construction returns.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems, GetPermission);
        }

        public override void InitCommands()
        {
            SearchCommand = new CustomCommand(async (e) =>
            {
                if (e is string searchText)
                {
                    StartSearch();
                    // SearchText is set before the reload because LoadListItems reads it for the
                    // service call.
                    SearchText = searchText;

                    // Paging is reset first so the load uses the reset PageNumber instead of
                    // continuing the previous text's pages.
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });
            TabbedCommand = new CustomCommand(async (e) =>
            {
                if (e is ContactDto ContactDto)
                {
                    // The Permission passed here is whatever GetPermission stored, and stays null
                    // until that call succeeds.
                    await NavigationManager.NavigateTo(new ContactDetail(ContactDto, Permission));
                }
            });
            base.InitCommands();
        }
        public async Task LoadListItems()
        {
            ServiceResult<List<ContactDto>> result = await Service.GetContactList(SearchText, PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // CheckIsLastPage writes into EndOfPage through ref, updating the base pagination
                // flag from this result.
                result.CheckIsLastPage(ref EndOfPage);
                // Items are added with UserFullName as the ordering key and NameSort as the
                // grouping key, and IsSearchRunning is passed along.
                Contacts.AddRange(result.Data, order => order.UserFullName, group => group.NameSort, IsSearchRunning);
            }
        }
        public async Task GetPermission()
        {
            ServiceResult<SecurityGroupDto> result = await MenuService.GetPermission();
            // ControlServiceResult runs before the Success check, so failed results still pass
            // through it; Permission is replaced only on success.
            await ControlServiceResult(result);
            if (result.Success)
            {
                Permission = result.Data;
            }
        }
    }
}
