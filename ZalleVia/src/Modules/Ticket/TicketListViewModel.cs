/*
 * Loads one tab of tickets and exposes them grouped by status text for a list view. The tab's kind
 * is fixed at construction: not-assigned tabs request GetNotAssignedTickets by page only, while
 * other tabs send the fields of their TicketFilter plus the completed flag. Construction
 * subscribes to a refresh event and starts the first load together with the user's permission,
 * which is later handed to the detail page. The layout view model changes TicketFilter, IsFiltered
 * and IsFilterRunning from outside, then reloads through ResetPagination and LoadListItems.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Text.Json;
using ZalleVia.Core;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Ticket
{
    public class TicketListViewModel : BaseViewModel, IListPagination
    {
        private readonly bool IsNotAssigned;
        private readonly bool IsCompleted;
        /// <summary>
        /// Set true by callers around a reload and passed to GroupedTickets.AddRange in
        /// LoadListItems.
        /// </summary>
        public bool IsFilterRunning { get; set; }

        private SecurityGroupDto _permission;
        public SecurityGroupDto Permission { get => _permission; set { _permission = value; OnPropertyChanged(nameof(Permission)); } }
        private ObservableRangeCollection<Utility.Grouping<string, TicketListDto>> _groupedTickets;
        public ObservableRangeCollection<Utility.Grouping<string, TicketListDto>> GroupedTickets { get => _groupedTickets; set { _groupedTickets = value; OnPropertyChanged(nameof(GroupedTickets)); } }

        public TicketFilterDto TicketFilter { get; set; }
        private readonly ITicketService Service;
        private readonly IMenuService MenuService;

        public bool IsFiltered { get; set; }


        public ICommand NewTicketCommand { get; set; }
        public ICommand DetailCommand { get; set; }


        public TicketListViewModel(Page currentPage, bool isNotAssigned, bool isCompleted, ITicketService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            MenuService = menuService;
            GroupedTickets = new ObservableRangeCollection<Utility.Grouping<string, TicketListDto>>();
            IsNotAssigned = isNotAssigned;
            IsCompleted = isCompleted;
            // The initial filter matches the tab's completed state and has a non-null
            // SelectedBlock for the block picker to fill.
            TicketFilter = new TicketFilterDto() { IsNotCompleted = !IsCompleted, SelectedBlock = new BlockDto() };
            // The completed tab listens to TicketListCompletedRefresh and every other tab to
            // TicketListRefresh; the handler resets pagination and reloads.
            Event.Subscribe(IsCompleted ? "TicketListCompletedRefresh" : "TicketListRefresh", async () =>
            {
                IsFilterRunning = true;
                ResetPagination();
                await LoadData(true, true, LoadListItems);
                IsFilterRunning = false;
            });
            Init();

        }

        public async void Init()
        {
            InitCommands();
            // Loads the first tickets together with the permission that DetailCommand passes on.
            await LoadData(false, true, LoadListItems, GetPermission);
        }

        public override void InitCommands()
        {
            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is TicketListDto ticketListDto)
                {
                    // Permission is still null here if GetPermission has not finished or did not
                    // succeed.
                    await NavigationManager.NavigateTo(ticketListDto.ToDetailPage(Permission), true);
                }

            });

            NewTicketCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewTicket(), true);
            });

            base.InitCommands();
        }

        public async Task GetPermission()
        {
            ServiceResult<SecurityGroupDto> result = await MenuService.GetPermission();
            await ControlServiceResult(result);
            // Permission keeps its previous value when the call fails.
            if (result.Success)
                Permission = result.Data;
        }
        public async Task LoadListItems()
        {
            ServiceResult<List<TicketListDto>> result;
            if (IsNotAssigned)
            {
                // The filter is not used for this listing; only the page number is sent.
                result = await Service.GetNotAssignedTickets(PageNumber);
            }
            else
            {
                // A missing status is sent as 0 and a missing block as a null ExternalId;
                // BeginDate and EndDate are read with .Value, so both must be set.
                result = await Service.GetFilteredTickets(TicketFilter.BeginDate.Value, TicketFilter.EndDate.Value, TicketFilter.AssignedPersonnelExternalId, TicketFilter.SelectedBlock?.ExternalId, TicketFilter.ApartmentExternalId, TicketFilter.Status?.Id ?? 0, IsCompleted, PageNumber);
            }
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Updates the EndOfPage field from the result by reference.
                result.CheckIsLastPage(ref EndOfPage);
                // Tickets are grouped by StatusTextForGrouping and ordered by CreatedDate.
                GroupedTickets.AddRange(result.Data, order => order.CreatedDate, group => group.StatusTextForGrouping, IsFilterRunning, true);
            }

        }

    }
}
