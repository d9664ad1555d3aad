/*
 * View model for the paged, searchable visitor list. The constructor sets up the commands and
 * loads the first page. LoadData from the pagination support calls LoadListItems to fetch one page
 * with the current search text and page number. A search stores its text, resets pagination and
 * reloads, and LoadListItems replaces the list while a search is running. Later page loads add to
 * the end of the list.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Visitors.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Visitors
{
    public class VisitorsViewModel : BaseViewModel, IListPagination
    {
        #region Props

        private ObservableRangeCollection<VisitorDto> _visitors;
        public ObservableRangeCollection<VisitorDto> Visitors
        {
            get
            {
                return _visitors;
            }
            set
            {
                _visitors = value;
                OnPropertyChanged(nameof(Visitors));
            }
        }

        /// <summary>
        /// Holds the text of the last search. It stays null until the first search, so the first
        /// load requests visitors without a search filter.
        /// </summary>
        private string SearchText { get; set; }

        #endregion
        #region Services
        private readonly IVisitorsService Service;
        #endregion
        #region Commands
        public ICommand SearchCommand { get; set; }

        public ICommand DetailCommand { get; set; }

        public ICommand NewVisitorCommand { get; set; }
        #endregion

        #region Ctors
        public VisitorsViewModel(Page currentPage, IVisitorsService service) : base(currentPage)
        {
            Service = service;
            Visitors = new ObservableRangeCollection<VisitorDto>();

            Init();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Commands are created before the first load so that they exist while data is loading. The
        /// first load shows the page loading state, not partial loading.
        /// </summary>
        private async void Init()
        {
            this.InitCommands();
            await this.LoadData(usePartialLoading: false, usePageLoading: true, LoadListItems);
        }
        public override void InitCommands()
        {
            base.InitCommands();

            SearchCommand = new CustomCommand(async (e) =>
            {
                //Search işlemi çalıştırıyoruz
                if (e is string searchText)
                {
                    // The text is stored before the load, because LoadListItems reads SearchText.
                    // Resetting pagination makes the search start again from the first page.
                    StartSearch();
                    this.SearchText = searchText;
                    this.ResetPagination();
                    await this.LoadData(usePartialLoading: false, usePageLoading: false, LoadListItems);
                    EndSearch();
                }
            });

            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is VisitorDto visitor)
                {
                    await NavigationManager.NavigateTo(new VisitorDetailPage(visitor.ExternalId));
                }
            });

            NewVisitorCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewVisitorPage(), true);
            });
        }
        /// <summary>
        /// A page is added only when the call succeeds and returns data. A failed call or null data
        /// leaves the list unchanged after ControlServiceResult has handled the result.
        /// </summary>
        public async Task LoadListItems()
        {
            var result = await Service.GetVisitors(this.SearchText, this.PageNumber);
            await ControlServiceResult(result);
            if (result.Success == true && result.Data != null)
            {
                // EndOfPage is updated by reference here, which lets the pagination code see
                // whether more pages remain.
                result.CheckIsLastPage(ref EndOfPage);
                // During a search the old rows are cleared so that the results replace them.
                // Otherwise each new page is added to the end of the list.
                if (IsSearchRunning)
                    Visitors.Clear();
                Visitors.AddRange(result.Data);
            }
        }

        #endregion
    }
}
