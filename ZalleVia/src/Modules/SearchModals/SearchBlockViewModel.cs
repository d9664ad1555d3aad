/*
 * Backs a modal that lists blocks page by page from the ticket service and lets the user search
 * and pick one. The constructor stores the service and selection callback, creates the list, then
 * runs Init, which builds the commands and asks the base LoadData to run LoadListItems for the
 * first load. The search command stores the new text, resets paging and reloads through the same
 * LoadListItems path. Tapping an item hands it to the callback, broadcasts it as a BlockSelected
 * event, and closes the modal.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Ticket;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchBlockViewModel : BaseViewModel
    {
        private ObservableRangeCollection<BlockDto> _blocks;
        public ObservableRangeCollection<BlockDto> Blocks
        {
            get => _blocks;
            set { _blocks = value; OnPropertyChanged("Blocks"); }
        }
        private readonly ITicketService Service;
        private Action<object> OnSelect { get; set; }
        private string SearchText { get; set; }

        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ICommand SearchCommand { get; set; }

        public SearchBlockViewModel(Page currentPage, Action<object> isSelectedAction, ITicketService service) : base(currentPage)
        {
            Service = service;
            Blocks = new ObservableRangeCollection<BlockDto>();
            OnSelect = isSelectedAction;
            Init();
        }

        /// <summary>
        /// Called from the constructor without being awaited, so construction returns before the
        /// first page has arrived.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                // A parameter that is not a BlockDto skips selection but still closes the modal;
                // the event is sent only when a callback was supplied.
                if (e is BlockDto blockDto)
                {
                    if (OnSelect != null)
                    {
                        OnSelect(blockDto);
                        Event.Send("BlockSelected", blockDto);
                    }
                }
                await NavigationManager.PopModalAsync();
            });
            PopupModalCommand = new CustomCommand(async (e) => await NavigationManager.PopModalAsync());
            SearchCommand = new CustomCommand(async (e) => {
                if (e is string searchText)
                {
                    StartSearch();
                    // The text is stored before reloading so that LoadListItems queries with the
                    // new search term.
                    SearchText = searchText;

                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });
            base.InitCommands();
        }

        public async System.Threading.Tasks.Task LoadListItems()
        {
            var result = await Service.GetBlocks(SearchText, PageNumber);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // Updates the base EndOfPage field by reference from the paged result.
                result.CheckIsLastPage(ref EndOfPage);
                // While a search is running the list is replaced; otherwise the new page is
                // appended.
                if (IsSearchRunning)
                {
                    Blocks.Clear();
                }
                Blocks.AddRange(result.Data, NotifyCollectionChangedAction.Add);
            }
        }
    }
}
