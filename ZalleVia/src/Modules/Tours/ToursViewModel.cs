/*
 * View model for the tour list. It loads pages of tours from IToursService using the current
 * filter, search text and page number, and adds them to Tours in date groups. The filter page, the
 * search box and tour taps trigger reloads or navigation through commands. A filter or search
 * change resets pagination before reloading. LoadListItems updates EndOfPage from each result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.TourRoutes;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class ToursViewModel : BaseViewModel, IListPagination
    {
        #region Fields

        private ObservableRangeCollection<Utility.Grouping<string, TourDto>> _tours;

        #endregion

        #region Services

        private readonly IToursService Service;

        #endregion

        #region Private Properties

        private string SearchText { get; set; }

        private TourFilterDto Filter { get; set; }

        #endregion

        #region Public Properties

        public ObservableRangeCollection<Utility.Grouping<string, TourDto>> Tours
        {
            get => _tours;
            set
            {
                _tours = value;
                OnPropertyChanged();
            }
        }

        #endregion
        
        #region Commands

        public ICommand NavigateToFilterPageCommand { get; set; }

        public ICommand NewTourCommand { get; set; }
        
        public ICommand SearchCommand { get; set; }
        
        public ICommand TourDetailCommand { get; set; }

        #endregion
        
        public ToursViewModel(Page currentPage, IToursService service) : base(currentPage)
        {
            Service = service;

            Tours = new ObservableRangeCollection<Utility.Grouping<string, TourDto>>();

            Filter = new TourFilterDto();
            
            // Filter and Service are set before InitCommands and Init, because both the commands
            // and the first load read them.
            InitCommands();

            Init();
        }

        /// <summary>
        /// The constructor cannot await this, so it is async void. Any exception raised here does
        /// not reach the caller.
        /// </summary>
        public async void Init()
        {
            await LoadData(false, true, LoadListItems);
        }

        #region Commands

        public override void InitCommands()
        {
            NavigateToFilterPageCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(
                    new ToursFilterPage(Filter, async e =>
                    {
                        // Anything the filter page returns that is not a TourFilterDto is ignored,
                        // and the list stays unchanged.
                        if (!(e is TourFilterDto filter))
                            return;

                        IsSearchRunning = true;
                        Filter = filter;

                        // Pagination is reset so the filtered reload starts over instead of
                        // continuing from the old page position.
                        ResetPagination();
                        await LoadData(false, false, LoadListItems);
                        IsSearchRunning = false;
                    }), true);
            });

            NewTourCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SelectTourRoutePage(), true);
            });

            SearchCommand = new CustomCommand(async e =>
            {
                // Only string arguments start a search. The text then stays in SearchText for
                // later page loads.
                if (!(e is string item)) return;

                StartSearch();

                SearchText = item;

                ResetPagination();
                await LoadData(false, false, LoadListItems);
                EndSearch();
            });

            TourDetailCommand = new CustomCommand(async e =>
            {
                var model = e as TourDto;
                if (model == null)
                    return;

                // In-progress tours open the running page modally, and tours in any other status
                // open the detail page.
                if (model.Status == TourStatus.InProgress)
                    await NavigationManager.PushModalAsync(new TourRunningPage(model.ExternalId), false);
                else
                    await NavigationManager.NavigateTo(new TourDetailPage(model.ExternalId), true);
            });

            base.InitCommands();
        }
        #endregion
        
        #region Tour List
        
        public async Task LoadListItems()
        {
            // Null-conditional access sends any unset part of the filter to the service as null.
            var result = await Service.GetTours(Filter?.Personnel?.ExternalId, Filter?.ControlPoint?.ExternalId,
                Filter?.Status?.Id, Filter?.StartDate, Filter?.EndDate, SearchText, PageNumber);
            
            await ControlServiceResult(result);
            
            if (result.Success)
            {
                // Updates the EndOfPage field from the result before the items are added.
                result.CheckIsLastPage(ref EndOfPage);

                Tours.AddRange(result.Data, order => order.StartDate, group => group.GroupDate, IsSearchRunning);
            }
        }

        #endregion
    }
}
