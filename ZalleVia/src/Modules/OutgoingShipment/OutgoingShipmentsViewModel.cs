/*
 * Backs a paged list of outgoing shipments. Pages are loaded from IOutgoingShipmentService using
 * the current filter, search text and page number, then appended to OutgoingShipments. Filtering
 * and searching reset pagination and reload the list. The detail command opens
 * NewOutgoingShipmentPage with a shipment's ExternalId, and the new command opens it with no id.
 * LoadListItems is the loader handed to LoadData, and it clears the list only while
 * IsSearchRunning is set, so ordinary page loads add to the rows already shown.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.IncomingShipment;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Modules.Notification;
using Xamarin.Essentials;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.OutgoingShipment
{
    public class OutgoingShipmentsViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<ShipmentDto> _outgoingShipments;
        public ObservableRangeCollection<ShipmentDto> OutgoingShipments { get => _outgoingShipments; set { _outgoingShipments = value; OnPropertyChanged(); } }
        private string SearchText { get; set; }
        private ShipmentFilterDto Filter { get; set; }

        public ICommand SearchCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand NewOutgoingShipmentCommand { get; set; }
        public ICommand NavigateToFilterPageCommand { get; set; }

        private readonly IOutgoingShipmentService Service;
        /// <summary>
        /// Init is async void and is not awaited, so the constructor returns before the first page
        /// has loaded; the collection and Filter are created first because the loader reads them.
        /// </summary>
        public OutgoingShipmentsViewModel(Page currentPage, IOutgoingShipmentService service) : base(currentPage)
        {
            Service = service;

            OutgoingShipments = new ObservableRangeCollection<ShipmentDto>();

            Filter = new ShipmentFilterDto();

            Init();
        }

        private async void Init()
        {
            InitCommands();

            await LoadData(false, true, LoadListItems);
        }

        #region Commands

        public override void InitCommands()
        {
            base.InitCommands();

            // The filter page receives the current Filter and reports back through onFiltered;
            // only a ShipmentFilterDto result triggers a reload.
            NavigateToFilterPageCommand = new CustomCommand(async () => await NavigationManager.PushModalAsync(new ShipmentFilterPage(Filter, isOutgoingShipment: true, onFiltered: async e =>
                 {
                     if (e is ShipmentFilterDto filter)
                     {
                         await Task.Delay(250);

                         // IsSearchRunning is set around the reload so that LoadListItems clears
                         // the old rows and shows only the filtered first page.
                         IsSearchRunning = true;

                         Filter = filter;

                         ResetPagination();
                         await LoadData(false, false, LoadListItems);

                         IsSearchRunning = false;
                     }
                 }), true)
                 );

            SearchCommand = new CustomCommand(async e =>
            {
                // Parameters that are not strings are ignored; otherwise the new text replaces the
                // old one and pagination is reset before the reload.
                if (e is string searchText)
                {
                    StartSearch();

                    SearchText = searchText;

                    ResetPagination();
                    await LoadData(false, false, LoadListItems);

                    EndSearch();
                }
            });

            DetailCommand = new CustomCommand(async e =>
                     {
                         if (e is ShipmentDto outgoingShipment)
                         {
                             // Passing the ExternalId opens the page for that existing shipment,
                             // unlike NewOutgoingShipmentCommand, which passes no id.
                             await NavigationManager.NavigateTo(new NewOutgoingShipmentPage(outgoingShipment.ExternalId), false);
                         }
                     });

            NewOutgoingShipmentCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new NewOutgoingShipmentPage(), true));
        }
        #endregion

        #region List Load Item
        public async Task LoadListItems()
        {
            // Null-conditional access sends null for any filter part that is not set, or for all
            // of them if Filter is null.
            var result = await Service.GetOutgoingShipments(Filter?.StartDate, Filter?.EndDate, Filter?.Person?.ExternalId, Filter?.Status?.Id, SearchText, PageNumber);

            // ControlServiceResult runs on every result before the success check, so failed
            // results reach it too.
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // CheckIsLastPage updates the EndOfPage field by ref from this result.
                result.CheckIsLastPage(ref EndOfPage);

                if (IsSearchRunning)
                {
                    OutgoingShipments.Clear();
                }

                OutgoingShipments.AddRange(result.Data);
            }
        }
        #endregion
    }
}
