/*
 * Keeps a paged, searchable list of control lists for a page. LoadListItems asks the service for
 * the current search text and page number, then appends the results, clearing the collection first
 * whenever IsSearchRunning is set. The constructor, the search command and the
 * "ControlListRefresh" event each reset paging where needed and route through LoadData with
 * LoadListItems. The other two commands open the create page, either blank or for an existing
 * item's ExternalId.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace ZalleVia.Modules.ControlList
{
    public class ControlListsViewModel : Core.ViewModel.BaseViewModel, IListPagination
    {
        private readonly IControlListService Service;
        private ObservableRangeCollection<ControlListDto> _controlLists;
        private string SearchText { get; set; }
        public ObservableRangeCollection<ControlListDto> ControlLists
        {
            get => _controlLists; set
            {
                _controlLists = value;
                OnPropertyChanged(nameof(ControlLists));
            }
        }
        public ICommand NewControlListCommand { get; set; }
        public ICommand SearchCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ControlListsViewModel(Page currentPage, IControlListService service) : base(currentPage)
        {
            Service = service;
            ControlLists = new ObservableRangeCollection<ControlListDto>();

            // On refresh the search text is emptied and IsSearchRunning is raised, so
            // LoadListItems replaces the list with the first page instead of appending to the old
            // rows.
            Event.Subscribe("ControlListRefresh", async () =>
            {
                IsSearchRunning = true;
                SearchText = string.Empty;
                ResetPagination();
                await LoadData(false, false, LoadListItems);
                IsSearchRunning = false;
            });

            InitCommands();
            Init();
        }

        /// <summary>
        /// Runs from the constructor without being awaited, so the first load may still be in
        /// progress when construction returns.
        /// </summary>
        private async void Init() => await LoadData(false, true, LoadListItems);

        public override void InitCommands()
        {
            base.InitCommands();
            NewControlListCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new ControlListCreatePage(), true));

            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is ControlListDto control)
                {
                    await NavigationManager.NavigateTo(new ControlListCreatePage(control.ExternalId), true);
                }
            });

            SearchCommand = new CustomCommand(async (e) =>
            {
                // Parameters that are not strings, including null, are ignored and trigger no
                // reload.
                if (e is string searchText)
                {
                    StartSearch();
                    SearchText = searchText;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetControlLists(SearchText, PageNumber);
            await ControlServiceResult(result);

            // On failure or null data the list and EndOfPage stay as they were, though the result
            // has still been passed to ControlServiceResult.
            if (result.Success && result.Data != null)
            {
                result.CheckIsLastPage(ref EndOfPage);
                if (IsSearchRunning)
                {
                    ControlLists.Clear();
                }

                ControlLists.AddRange(result.Data);
            }
        }
    }
}
