/*
 * Lists current accounts page by page and opens a detail page for a tapped account. The
 * constructor sets up the collection and services, then Init builds the commands and hands
 * LoadListItems and GetPermission to LoadData. Each loader checks its service result through
 * ControlServiceResult and updates state only on success. The permission fetched here is passed
 * along to the detail page.
 */
using ZalleVia.Modules.Menu;
using System;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace ZalleVia.Modules.CurrentAccount
{
    public class CurrentAccountViewModel : BaseViewModel, IListPagination
    {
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

        public ICommand TabbedCommand { get; set; }
        public ObservableRangeCollection<CurrentAccountDto> CurrentAccounts { get => _currentAccounts; set { _currentAccounts = value; OnPropertyChanged(); } }
        private ObservableRangeCollection<CurrentAccountDto> _currentAccounts;
        readonly ICurrentAccountService Service;
        readonly IMenuService MenuService;
        public CurrentAccountViewModel(Page currentPage, ICurrentAccountService service, IMenuService menuService) : base(currentPage)
        {
            // The collection is created before Init runs because LoadListItems appends to it.
            CurrentAccounts = new ObservableRangeCollection<CurrentAccountDto>();
            MenuService = menuService;
            Service = service;
            Init();
        }

        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems, GetPermission);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                // Parameters of any other type are ignored; Permission is passed as currently
                // held, so it is null if GetPermission has not yet succeeded.
                if (e is CurrentAccountDto accountDto)
                    await NavigationManager.NavigateTo(new CurrentAccountDetail(accountDto, Permission), true);
            });
            base.InitCommands();
        }

        public async Task GetPermission()
        {
            var result = await MenuService.GetPermission();
            await ControlServiceResult(result);
            if (result.Success)
                Permission = result.Data;
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetCurrentAccountList(PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // EndOfPage is updated by reference from the result, and items are appended rather
                // than replacing the list, so successive pages accumulate.
                result.CheckIsLastPage(ref EndOfPage);
                CurrentAccounts.AddRange(result.Data);
            }
        }
    }
}
