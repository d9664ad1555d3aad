/*
 * Shows completed reservations as a paged list. The constructor creates an empty collection. Init
 * then builds the commands and loads the first page through LoadData, with LoadListItems as the
 * loader. Each later page is appended to the same collection. A refresh event swaps in a new
 * collection, resets paging and loads again, and tapping an item opens its detail page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class CompletedReservationsViewModel : BaseViewModel, IListPagination
    {
        ObservableRangeCollection<ReservationDto> _reservations;
        IReservationService Service;

        #region PROPERTIES

        public ObservableRangeCollection<ReservationDto> Reservations
        {
            get { return _reservations; }
            set
            {
                _reservations = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region COMMANDS

        public System.Windows.Input.ICommand DetailCommand { get; set; }



        #endregion

        public CompletedReservationsViewModel(Page currentPage,
            IReservationService service) : base(currentPage)
        {
            Service = service;

            Reservations = new ObservableRangeCollection<ReservationDto>();

            // Init is async void, so it runs synchronously up to its first await: DetailCommand is
            // assigned before the constructor returns, while the first page arrives later.
            Init();

            // A reservation approved on its detail page joins this list: it is loaded again from the first page.
            Event.Subscribe("CompletedReservationsRefresh", async () =>
            {
                Reservations = new ObservableRangeCollection<ReservationDto>();
                ResetPagination();
                await LoadData(true, false, LoadListItems);
            });
        }

        async void Init()
        {
            InitCommands();

            await LoadData(true, false, LoadListItems);
        }



        public override void InitCommands()
        {
            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is ReservationDto reservation &&
                Reservations != null && Reservations.Any())
                {
                    // IndexOf gives the item's position in the current list, or -1 if it is no
                    // longer there; the false flag is the only argument that differs from the
                    // pending list's detail call.
                    await NavigationManager.NavigateTo(new ReservationInfoView(reservation.ExternalId, Reservations.IndexOf(reservation), false));
                }
            });

            base.InitCommands();
        }


        public async Task LoadListItems()
        {
            // The false flag is what distinguishes this request from the pending list's, which
            // passes true.
            var result = await Service.GetReservations(false, PageNumber);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by ref so the call can update the field in place.
                result.CheckIsLastPage(ref EndOfPage);
                // Pages are appended, not replaced, so the list grows as more pages load.
                Reservations.AddRange(result.Data);
            }
        }
    }
}
