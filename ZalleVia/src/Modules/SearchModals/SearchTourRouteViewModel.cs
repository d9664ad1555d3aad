/*
 * Backs a modal search list of tour route control points fetched page by page from
 * ITourRoutesService. The constructor stores the service and selection callback, builds the
 * commands, then starts the first load. A search stores the typed text, resets paging and reloads
 * through the base LoadData, which calls LoadListItems. LoadListItems clears the list only while
 * IsSearchRunning is set, so a search replaces results while other loads append to them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.TourRoutes;
using ZalleVia.Modules.TourRoutes.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchTourRouteViewModel : BaseViewModel, IListPagination
    {
        public SearchTourRouteViewModel(Page currentPage, Action<object> isSelectedAction, ITourRoutesService service) : base(currentPage)
        {
            Service = service;
            TourRoutes = new ObservableRangeCollection<ControlPointDto>();

            OnSelect = isSelectedAction;

            InitCommands();
            Init();
        }

        #region Properties

        private ObservableRangeCollection<ControlPointDto> _tourRoutes;

        public ObservableRangeCollection<ControlPointDto> TourRoutes
        {
            get { return _tourRoutes; }
            set { _tourRoutes = value; OnPropertyChanged("TourRoutes"); }
        }

        private System.Action<object> OnSelect { get; set; }

        public System.Windows.Input.ICommand SearchCommand { get; set; }

        public System.Windows.Input.ICommand TabbedCommand { get; set; }

        public System.Windows.Input.ICommand PopupModalCommand { get; set; }

        private string SearchText { get; set; }

        private readonly ITourRoutesService Service;

        #endregion

        #region Methods

        /// <summary>
        /// Called last in the constructor, after Service and TourRoutes are assigned, because
        /// LoadListItems uses both.
        /// </summary>
        public async void Init()
        {
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            // The modal is closed before the callback runs, and the callback only fires when the
            // parameter is a ControlPointDto.
            TabbedCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();

                if (e is ControlPointDto model)
                {
                    OnSelect?.Invoke(model);
                }
            });

            PopupModalCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            SearchCommand = new CustomCommand(async (e) =>
            {
                // Parameters that are not strings are ignored.
                if (e is string searchedValue)
                {
                    StartSearch();
                    // SearchText is stored before the load so the request uses the new text.
                    SearchText = searchedValue;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            ServiceResult<List<ControlPointDto>> serviceResult = await Service.GetTourRoutes(SearchText, PageNumber);

            // The result is passed to ControlServiceResult before Success is checked, and on
            // failure the list stays unchanged.
            await ControlServiceResult(serviceResult);
            if (serviceResult.Success)
            {
                // EndOfPage is updated by reference from this page's result.
                serviceResult.CheckIsLastPage(ref EndOfPage);

                if (IsSearchRunning)
                {
                    TourRoutes.Clear();
                }

                // New items are appended, so pages build up in one list.
                TourRoutes.AddRange(serviceResult.Data);
            }
        }

        #endregion
    }
}
