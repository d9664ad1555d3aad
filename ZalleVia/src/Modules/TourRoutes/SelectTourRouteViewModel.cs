/*
 * Backs a modal picker that lists tour routes page by page. When a route is chosen, the picker
 * closes and opens the start-tour page for it. The constructor wires the commands and then starts
 * the first load without awaiting it; the base LoadData calls LoadListItems to fetch each page. A
 * search stores its text in the shared SearchText, resets paging and reloads between StartSearch
 * and EndSearch. While IsSearchRunning is set, LoadListItems replaces the list instead of
 * appending to it. Every page request reuses the current SearchText and PageNumber.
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

    public class SelectTourRouteViewModel : Core.ViewModel.BaseViewModel, IListPagination
    {
        #region Backing Fields

        /// <summary>
        /// The route summaries are typed as ControlPointDto, matching what the list endpoint
        /// returns.
        /// </summary>
        private ObservableRangeCollection<ControlPointDto> _tourRoutes;

        #endregion

        #region Private Variables

        private readonly ITourRoutesService Service;

        #endregion

        #region Public Properties

        public ObservableRangeCollection<ControlPointDto> TourRoutes
        {
            get => _tourRoutes;
            set
            {
                _tourRoutes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until the first search, so the initial load sends a null text filter.
        /// </summary>
        private string SearchText { get; set; }

        #endregion

        #region Commands

        public ICommand SearchCommand { get; set; }

        public ICommand SelectCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        #endregion

        public SelectTourRouteViewModel(Page currentPage, ITourRoutesService service) : base(currentPage)
        {
            Service = service;
            TourRoutes = new ObservableRangeCollection<ControlPointDto>();

            InitCommands();

            Init();
        }

        #region Init

        /// <summary>
        /// Runs from the constructor without being awaited, so the list fills after the view model
        /// is built.
        /// </summary>
        private async void Init()
        {
            await LoadData(usePartialLoading: true, usePageLoading: false, LoadListItems);
        }

        #endregion

        #region Commands

        public override void InitCommands()
        {
            SearchCommand = new CustomCommand(async (e) =>
            {
                // Parameters that are not strings are ignored, so the command does nothing.
                if (e is string searchText)
                {
                    StartSearch();
                    SearchText = searchText;
                    // Paging restarts so that the filtered results load from the first page.
                    ResetPagination();
                    await LoadData(false, usePageLoading: false, LoadListItems);
                    EndSearch();
                }
            });

            SelectCommand = new CustomCommand(async (e) =>
            {
                if (e is ControlPointDto tourRoute)
                {
                    // The picker is popped before the start page is pushed, so the new modal
                    // replaces it instead of stacking on top.
                    await NavigationManager.PopModalAsync();
                    await NavigationManager.PushModalAsync(new Tours.StartTourPage(tourRoute.ExternalId), showAnimation: true);
                }
            });

            CloseCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            base.InitCommands();
        }

        #endregion

        #region Paginated Loading 

        /// <summary>
        /// Called by the base loader for each page. It fetches the page for SearchText and
        /// PageNumber, hands the result to ControlServiceResult, and adds items only when the call
        /// succeeded and returned data.
        /// </summary>
        public async Task LoadListItems()
        {
            var result = await Service.GetTourRoutes(SearchText, PageNumber);
            await ControlServiceResult(result);


            if (result.Success && result.Data != null)
            {
                // The result updates the shared EndOfPage field through ref.
                result.CheckIsLastPage(ref EndOfPage);

                // During a search the old items are cleared first, so filtered results do not pile
                // onto the unfiltered list.
                if (IsSearchRunning)
                    TourRoutes.Clear();

                TourRoutes.AddRange(result.Data);
            }
        }
        #endregion
    }
}
