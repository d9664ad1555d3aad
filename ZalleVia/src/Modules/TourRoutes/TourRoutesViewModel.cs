/*
 * Backs the tour routes list page. It loads route summaries page by page from the service, filters
 * them by search text, and opens the route editor for an existing route or for a new one. The
 * constructor wires the commands and starts the first load without awaiting it; the base LoadData
 * calls LoadListItems for each page. A search stores its text in SearchText, resets paging and
 * reloads between StartSearch and EndSearch. Every later page request reuses that text.
 */
namespace ZalleVia.Modules.TourRoutes
{
    #region Using Directives
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using ZalleVia.Core;
    using ZalleVia.Core.Base;
    using ZalleVia.Core.ViewModel;
    using ZalleVia.Globalization;
    using ZalleVia.Modules.ControlList;
    using ZalleVia.Modules.ControlList.Models;
    using ZalleVia.Modules.TourRoutes.Models;
    using ZalleVia.Utility;
    using MvvmHelpers;
    using Xamarin.Forms;
    #endregion

    public class TourRoutesViewModel : Core.ViewModel.BaseViewModel, IListPagination
    {
        #region Backing Fields

        private ObservableRangeCollection<ControlPointDto> _tourRoutes;

        #endregion

        #region Private Variables

        private readonly ITourRoutesService Service;

        #endregion

        #region Public Properties

        /// <summary>
        /// Null until the first search. After that, later pages keep using the last searched text.
        /// </summary>
        private string SearchText { get; set; }

        public ObservableRangeCollection<ControlPointDto> TourRoutes
        {
            get => _tourRoutes;
            set
            {
                _tourRoutes = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Commands

        public ICommand SearchCommand { get; set; }

        public ICommand DetailCommand { get; set; }

        public ICommand NewTourRouteCommand { get; set; }

        #endregion

        public TourRoutesViewModel(Page currentPage, ITourRoutesService service) : base(currentPage)
        {
            Service = service;
            TourRoutes = new ObservableRangeCollection<ControlPointDto>();

            InitCommands();

            Init();
        }

        #region Init

        private async void Init()
        {
            await LoadData(usePartialLoading: true, usePageLoading: false, LoadListItems);
        }

        #endregion

        #region Commands

        public override void InitCommands()
        {
            // The base commands are set up before this class adds its own.
            base.InitCommands();
            SearchCommand = new CustomCommand(async (e) =>
            {
                if (e is string searchText)
                {
                    StartSearch();
                    SearchText = searchText;
                    // Restarts paging so that the filtered list begins at the first page.
                    ResetPagination();
                    await LoadData(false, usePageLoading: false, LoadListItems);
                    EndSearch();
                }
            });



            DetailCommand = new CustomCommand(async (e) =>
            {
                // A null parameter or one of another type leaves the command doing nothing.
                ControlPointDto tourRoute = e as ControlPointDto;

                if (tourRoute != null)
                {
                    // Passing the route's external id opens the editor on that route.
                    // NewTourRouteCommand opens the same page with no id.
                    await NavigationManager.NavigateTo(new NewTourRoutePage(tourRoute.ExternalId), true);
                }
            });

            NewTourRouteCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewTourRoutePage(), true);
            });
        }

        #endregion

        #region Paginated Loading 

        /// <summary>
        /// Same loader as in the picker. It fetches and reports the result, then updates EndOfPage
        /// and appends items only when the call succeeded with data.
        /// </summary>
        public async Task LoadListItems()
        {
            var result = await Service.GetTourRoutes(SearchText, PageNumber);
            await ControlServiceResult(result);


            if (result.Success && result.Data != null)
            {
                result.CheckIsLastPage(ref EndOfPage);

                // A search replaces the list instead of appending to it.
                if (IsSearchRunning)
                    TourRoutes.Clear();

                TourRoutes.AddRange(result.Data);
            }
        }
        #endregion
    }
}
