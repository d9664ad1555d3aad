/*
 * Backs a paged list of incoming shipments. The constructor creates an empty collection and
 * filter, then Init wires the commands and loads the first page. Changing the search text, or
 * choosing a filter on the modal filter page, resets pagination and reloads through LoadListItems.
 * LoadListItems sends the current filter, search text and page number to the service. During a
 * search the list is cleared before results are added; otherwise each page is appended. The detail
 * and new commands open the shipment entry page, with or without an existing external id.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.IncomingShipment
{
    public class IncomingShipmentsViewModel : BaseViewModel, IListPagination
    {
        #region Fields
        ObservableRangeCollection<ShipmentDto> _incomingShipments;
        readonly IIncomingShipmentService Service;
        #endregion

        #region Proporties
        string SearchText { get; set; }

        ShipmentFilterDto Filter { get; set; }

        public ObservableRangeCollection<ShipmentDto> IncomingShipments
        {
            get { return _incomingShipments; }
            set
            {
                _incomingShipments = value;
                OnPropertyChanged(nameof(IncomingShipments));
            }
        }

        #endregion

        #region Commands
        public ICommand SearchCommand { get; set; }

        public ICommand DetailCommand { get; set; }

        public ICommand NewIncomingShipmentCommand { get; set; }

        public ICommand NavigateToFilterPageCommand { get; set; }

        #endregion

        public IncomingShipmentsViewModel(Page currentPage, IIncomingShipmentService service) : base(currentPage)
        {
            Service = service;
            IncomingShipments = new ObservableRangeCollection<ShipmentDto>();
            Filter = new ShipmentFilterDto();
            // Init is async void, so the constructor returns before the first page has finished
            // loading.
            Init();
        }

        async void Init()
        {
            InitCommands();
            await LoadData(usePartialLoading: true, usePageLoading: true, LoadListItems);
        }

        public override void InitCommands()
        {
            base.InitCommands();

            NavigateToFilterPageCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new ShipmentFilterPage(Filter, isOutgoingShipment: false, async (e) =>
                {
                    if (e is ShipmentFilterDto filter)
                    {
                        await Task.Delay(250);
                        // Setting IsSearchRunning makes LoadListItems replace the list rather than
                        // append to it; it is cleared again after the reload.
                        IsSearchRunning = true;
                        Filter = filter;
                        ResetPagination();
                        await LoadData(usePartialLoading: false, usePageLoading: false, LoadListItems);
                        IsSearchRunning = false;

                    }
                }), showAnimation: true);

            });

            SearchCommand = new CustomCommand(async e =>
            {
                if (e is string filter)
                {
                    StartSearch();
                    SearchText = filter;
                    // Pagination is reset before LoadData so that the service receives the page
                    // number for the new query.
                    ResetPagination();
                    await LoadData(usePartialLoading: false, usePageLoading: false, LoadListItems);
                    EndSearch();
                }

            });

            DetailCommand = new CustomCommand(async e =>
            {
                // Any parameter that is not a ShipmentDto is ignored.
                if (e is ShipmentDto shipment)
                    await NavigationManager.NavigateTo(new NewIncomingShipmentPage(shipment.ExternalId));

            });

            NewIncomingShipmentCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewIncomingShipmentPage(), isAnimate: true);

            });
        }
        public async Task LoadListItems()
        {
            // Null-conditional access passes null for each filter part that is unset, for example
            // when no person or status was chosen.
            var result = await Service.GetIncomingShipments(Filter?.StartDate, Filter?.EndDate, Filter?.Person?.ExternalId, Filter?.Status?.Id, SearchText, PageNumber);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // EndOfPage is updated by reference from the result.
                result.CheckIsLastPage(ref EndOfPage);

                // Paging loads append to the list, while a search or filter run replaces it.
                if (IsSearchRunning)
                    IncomingShipments.Clear();

                IncomingShipments.AddRange(result.Data);
            }
        }
    }
}
