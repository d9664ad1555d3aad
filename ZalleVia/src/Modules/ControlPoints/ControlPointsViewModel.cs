/*
 * Backs the control point list screen: it loads pages of control points from the service into an
 * observable collection, reloads from the first page when a search runs, and opens the editor page
 * for a new or an existing item. The constructor stores the service and creates the collection
 * before starting Init, which wires the commands and then runs the first load. LoadListItems is
 * the callback that LoadData uses to fetch each page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Core.Service;
using ZalleVia.Utility;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using System;
using ZalleVia.Modules.ControlPoints.Models;
using MvvmHelpers;
using ZalleVia.Core;

namespace ZalleVia.Modules.ControlPoints
{
    public class ControlPointsViewModel : BaseViewModel, IListPagination
    {
        readonly IControlPointsService Service;

        #region "Properties"

        private string SearchText { get; set; }

        ObservableRangeCollection<ControlPointDto> _controlPoints;
        public ObservableRangeCollection<ControlPointDto> ControlPoints
        {
            get { return _controlPoints; }
            set { _controlPoints = value; OnPropertyChanged(nameof(ControlPoints)); }
        }

        #endregion "Properties"

        #region "Commands"

        public ICommand SearchCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand NewControlPointCommand { get; set; }

        #endregion "Commands"

        public ControlPointsViewModel(Page currentPage, IControlPointsService service) : base(currentPage)
        {
            Service = service;
            this.ControlPoints = new ObservableRangeCollection<ControlPointDto>();

            Init();
        }

        private async void Init()
        {
            InitCommands();
            await LoadData(false, true, LoadListItems);
        }

        public override void InitCommands()
        {
            base.InitCommands();

            // A search stores the new text and resets pagination before loading, so the request
            // starts from the first page with the new filter. A parameter that is not a string is
            // ignored.
            SearchCommand = new CustomCommand(async e =>
            {
                if (e is string)
                {
                    StartSearch();
                    SearchText = e as string;
                    this.ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            DetailCommand = new CustomCommand(async e =>
            {
                if (e is ControlPointDto controlPoint)
                {
                    // The same page serves editing, when given the item's external id, and
                    // creation, when given none.
                    await NavigationManager.NavigateTo(new NewControlPointPage(controlPoint.ExternalId), controlAuthority: true);
                }
            });

            NewControlPointCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewControlPointPage(), controlAuthority: true);
            });
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetControlPoints(SearchText, this.PageNumber);
            await this.ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // CheckIsLastPage updates the EndOfPage field by reference from this result.
                result.CheckIsLastPage(ref this.EndOfPage);

                // During a search the old rows are cleared so the results replace the list.
                // Otherwise each page is appended after the rows already shown.
                if (this.IsSearchRunning)
                    this.ControlPoints.Clear();

                this.ControlPoints.AddRange(result.Data);
            }
        }
    }
}
