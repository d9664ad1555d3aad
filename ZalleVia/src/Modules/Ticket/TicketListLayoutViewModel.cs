/*
 * Drives a tabbed ticket list screen with one shared filter modal. Each tab is a
 * TicketListViewModel that loads its own tickets, and this view model switches tabs, opens the
 * filter page and pushes the edited filter back into the selected tab. Opening the filter page
 * points TicketFilter at the selected tab's filter object, so the block, apartment and personnel
 * pickers, which report back through Event messages, write into that object. Applying or clearing
 * sets the tab's IsFiltered flag, resets its pagination and reloads it, and the toolbar filter
 * icon shows whether the current tab is filtered. LoadListItems separately loads the status
 * choices offered on the filter page.
 */
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    /// <summary>
    /// Hosts the ticket tabs: index 0 is built with isCompleted false (open tickets) and index 1,
    /// which the not-assigned listing lacks, with isCompleted true. Each tab keeps its own filter
    /// and IsFiltered flag.
    /// </summary>
    public class TicketListLayoutViewModel : BaseViewModel
    {
        public List<TicketListViewModel> _tabContents;
        public int _selectedTabIndex;

        public List<TicketListViewModel> TabContents { get => _tabContents; set { _tabContents = value; OnPropertyChanged(nameof(TabContents)); } }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                // Swaps the first toolbar item's icon to show whether the newly selected tab has a
                // filter applied; this needs the filter button at index 0 and an index within
                // TabContents.
                CurrentPage.ToolbarItems[0].IconImageSource = TabContents[_selectedTabIndex].IsFiltered ? "filter_icon.png" : "filter_icon_light.png";
                OnPropertyChanged(nameof(SelectedTabIndex));
            }
        }

        private bool _isNotAssigned;
        public bool IsNotAssigned { get => _isNotAssigned; set { _isNotAssigned = value; OnPropertyChanged(nameof(IsNotAssigned)); } }

        /// <summary>
        /// The filter edited on the filter page; once the page has been opened it refers to the
        /// same object as the selected tab's TicketFilter, until Clear replaces both.
        /// </summary>
        private TicketFilterDto _ticketFilter;
        public TicketFilterDto TicketFilter { get => _ticketFilter; set { _ticketFilter = value; OnPropertyChanged(nameof(TicketFilter)); } }

        /// <summary>
        /// Status choices for the filter page, filled by LoadListItems without the entry whose Id
        /// is 4.
        /// </summary>
        public List<KeyValueDto> TicketStatus { get; set; }

        public ICommand NewTicketCommand { get; set; }
        public ICommand FilterPageCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ICommand ApplyFilterCommand { get; set; }
        public ICommand ClearFilterCommand { get; set; }
        public ICommand UnCompletedTicketsCommand { get; set; }
        public ICommand CompletedTicketsCommand { get; set; }
        public ICommand SelectApartmentCommand { get; set; }
        public ICommand SelectPersonnelCommand { get; set; }
        public ICommand SelectBlockCommand { get; set; }
        readonly ITicketService Service;

        /// <summary>
        /// Builds the open tab (index 0) and the completed tab (index 1) for the assigned listing.
        /// </summary>
        public TicketListLayoutViewModel(Page currentPage, ITicketService service, IMenuService menuService) : base(currentPage)
        {
            Service = service;
            // Init runs InitCommands synchronously before its first await, so FilterPageCommand
            // already exists when the toolbar item below captures it; calling Init after that line
            // would leave the button with a null command.
            Init();
            CurrentPage.ToolbarItems.Add(
                new ToolbarItem() { IconImageSource = "filter_icon_light.png", Command = FilterPageCommand }
            );
            TabContents = new List<TicketListViewModel>
            {
                new TicketListViewModel(currentPage,false,false,Service,menuService),
                 new TicketListViewModel(currentPage,false,true,Service,menuService)
            };
            TicketFilter = new TicketFilterDto();
            SubscribeMessages();
        }

        public async void Init()
        {
            InitCommands();
            // Init is async void, so the constructor continues at this await and TicketStatus is
            // filled some time after construction.
            await LoadData(true, true, LoadListItems);
        }

        /// <summary>
        /// isNotAssigned true gives a single tab fed by GetNotAssignedTickets and no filter button;
        /// false gives the same two tabs as the other constructor.
        /// </summary>
        public TicketListLayoutViewModel(Page currentPage, bool isNotAssigned, ITicketService service, IMenuService menuService) : base(currentPage)
        {

            Service = service;
            IsNotAssigned = isNotAssigned;
            Init();
            TabContents = new List<TicketListViewModel>() {
                new TicketListViewModel(currentPage,IsNotAssigned,false,Service,menuService)
            };
      
            // The filter toolbar button and the completed tab are added only for the
            // assigned-ticket listing.
            if (!IsNotAssigned)
            {
                CurrentPage.ToolbarItems.Add(
                    new ToolbarItem() { IconImageSource = "filter_icon_light.png", Command = FilterPageCommand }
                );
                TabContents.Add(new TicketListViewModel(currentPage, IsNotAssigned, true, Service, menuService));
            }
            TicketFilter = new TicketFilterDto();
            SubscribeMessages();
        }

        /// <summary>
        /// Each handler writes into whatever object TicketFilter refers to when the event fires, so
        /// after FilterPageCommand the selected tab's own filter receives the picked values.
        /// </summary>
        private void SubscribeMessages()
        {
            Event.Subscribe<SearchApartmentDto>("ApartmentSelected", apartment =>
            {
                TicketFilter.ApartmentExternalId = apartment.ExternalId;
                TicketFilter.ApartmentName = apartment.ApartmentName;
            });

            Event.Subscribe<Personnel.PersonnelDto>("PersonnelSelected", personnel =>
                {
                    TicketFilter.AssignedPersonnelExternalId = personnel.ExternalId;
                    TicketFilter.AssignedPersonel = personnel.FullName;
                });


            // Picking a block clears the apartment, so an apartment chosen under another block
            // does not stay in the filter; the block fields are copied into the existing
            // SelectedBlock, which must already be non-null.
            Event.Subscribe<BlockDto>("BlockSelected", block =>
            {
                TicketFilter.ApartmentExternalId = string.Empty;
                TicketFilter.ApartmentName = null;

                TicketFilter.SelectedBlock.ExternalId = block.ExternalId;
                TicketFilter.SelectedBlock.Name = block.Name;
            });

        }

        public TicketFilterPage FilterPage { get; set; }

        public override void InitCommands()
        {
            NewTicketCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewTicket(), true);
            });

            // SelectedTabIndex is set only when it differs, so selecting the current tab does not
            // rerun the icon update and property change.
            UnCompletedTicketsCommand = new CustomCommand(() =>
            {
                if (SelectedTabIndex != 0)
                    SelectedTabIndex = 0;
            });

            CompletedTicketsCommand = new CustomCommand(() =>
            {
                if (SelectedTabIndex != 1)
                    SelectedTabIndex = 1;
            });

            FilterPageCommand = new CustomCommand(async () =>
            {
                // Points the page at the selected tab's own filter object, which is how each tab
                // keeps separate filter values.
                TicketFilter = TabContents[SelectedTabIndex].TicketFilter;
                // The page is built once and reused; ClearFilterCommand replaces it with a fresh
                // instance.
                if (FilterPage == null)
                {
                    TicketFilterPage TicketFilterPage = new TicketFilterPage()
                    {
                        BindingContext = this
                    };
                    FilterPage = TicketFilterPage;
                }
                TicketFilter.IsNotCompleted = SelectedTabIndex == 0;
                // Event keeps one handler per event: take the filter's choices back from the screens
                // opened since (a new ticket or a ticket detail subscribes to the same events).
                SubscribeMessages();
                await NavigationManager.PushModalAsync(FilterPage, false);
            });

            PopupModalCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();
            });

            ClearFilterCommand = new CustomCommand(async () =>
            {
                // IsFilterRunning stays true for the whole reload; the tab's LoadListItems hands
                // it to GroupedTickets.AddRange.
                TabContents[SelectedTabIndex].IsFilterRunning = true;
                await NavigationManager.PopModalAsync();
                CurrentPage.ToolbarItems[0].IconImageSource = "filter_icon_light.png";
                // The new filter gets an empty SelectedBlock because the BlockSelected handler
                // writes into it; it becomes both this view model's filter and the tab's.
                TicketFilter = new TicketFilterDto() { SelectedBlock = new BlockDto() };
                TabContents[SelectedTabIndex].IsFiltered = false;
                TabContents[SelectedTabIndex].TicketFilter = TicketFilter;
                // The tab's pagination is reset before the reload, so the reload uses the reset
                // page number.
                TabContents[SelectedTabIndex].ResetPagination();
                await LoadData(false, false, TabContents[SelectedTabIndex].LoadListItems);
                // The cached page is replaced, so the next FilterPageCommand pushes this new
                // instance.
                FilterPage = new TicketFilterPage()
                {
                    BindingContext = this
                };

                TabContents[SelectedTabIndex].IsFilterRunning = false;
            });

            ApplyFilterCommand = new CustomCommand(async () =>
            {
                // When ValidateFields returns false nothing happens and the filter modal stays
                // open.
                if (TicketFilter.ValidateFields())
                {

                    TabContents[SelectedTabIndex].IsFilterRunning = true;
                    await NavigationManager.PopModalAsync();
                    // Usually the same object the tab already holds, since FilterPageCommand took
                    // TicketFilter from it.
                    TabContents[SelectedTabIndex].TicketFilter = TicketFilter;
                    TabContents[SelectedTabIndex].IsFiltered = true;
                    TabContents[SelectedTabIndex].ResetPagination();

                    CurrentPage.ToolbarItems[0].IconImageSource = "filter_icon.png";
                    await LoadData(false, false, TabContents[SelectedTabIndex].LoadListItems);
                    TabContents[SelectedTabIndex].IsFilterRunning = false;
                }
            });

            SelectApartmentCommand = new CustomCommand(async () =>
            {
                // The apartment search opens only when a block object is present, and receives
                // that block's ExternalId.
                if (TicketFilter?.SelectedBlock != null)
                {
                    await NavigationManager.PushModalAsync(new SearchApartment(TicketFilter.SelectedBlock.ExternalId), true);
                }
            });

            SelectPersonnelCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateToPersonnel(null, false);
            });

            SelectBlockCommand = new CustomCommand(async () =>
            {
                // The callback replaces SelectedBlock with the picked item only when it is a
                // BlockDto; any other value is ignored.
                await NavigationManager.PushModalAsync(new SearchBlock((e) =>
                {
                    if (e is BlockDto blockDto)
                    {
                        TicketFilter.SelectedBlock = blockDto;
                    }
                }), true);
            });
        }

        /// <summary>
        /// Fetches the ticket statuses, runs the result through ControlServiceResult, then drops
        /// the entry whose Id is 4 before publishing the list.
        /// </summary>
        public async Task LoadListItems()
        {
            ServiceResult<List<KeyValueDto>> result = await Service.GetTicketStatus();
            await ControlServiceResult(result);
            var completedStatus = result.Data.FirstOrDefault(x => x.Id == 4);
            if (completedStatus != null)
            {
                result.Data.Remove(completedStatus);
            }
            TicketStatus = result.Data;
        }


    }
}
