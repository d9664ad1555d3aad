/*
 * Drives a two-tab reservations screen in which pending and completed reservations each have their
 * own view model, built with the same page and reservation service. The reject and accept commands
 * first check write access for "Reservations" and then store the reservation's external id in
 * CurrentReservationExternalId. RejectReservation and ApproveReservation read that id after the
 * service call finishes. Rejection goes through a confirmation popup whose confirm button runs
 * RejectCommand, while acceptance runs straight away. On success the reservation is removed from
 * the pending list, a statement popup may appear, a toast is shown and a "DashboardRefresh" event
 * is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Authorization;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationsPageViewModel : BaseViewModel
    {
        public List<BaseViewModel> _tabContents;
        public int _selectedTabIndex;

        /// <summary>
        /// The list order is what the tab commands rely on: index 0 is the pending view model and
        /// index 1 the completed one.
        /// </summary>
        public List<BaseViewModel> TabContents
        {
            get => _tabContents;
            set
            {
                _tabContents = value;
                OnPropertyChanged();
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged();
            }
        }

        private readonly IReservationService Service;
        /// <summary>
        /// Shared state between the commands: it is written when a reject or accept starts and read
        /// later by RejectCommand and both service methods, so it keeps the last id chosen.
        /// </summary>
        public string CurrentReservationExternalId { get; set; }
        private PendingReservationsViewModel PendingReservationsViewModel { get; set; }
        private CompletedReservationsViewModel CompletedReservationsViewModel { get; set; }

        public ICommand PendingReservationsCommand { get; set; }
        public ICommand CompletedReservationsCommand { get; set; }

        public ICommand ShowRejectPopupCommand { get; set; }
        public ICommand RejectCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand AcceptReservationCommand { get; set; }

        public ReservationsPageViewModel(Page currentPage, IReservationService service) : base(currentPage)
        {
            Service = service;
            // Init runs after Service is assigned because both child view models are built with
            // it.
            Init();
        }

        public void Init()
        {
            InitCommands();
            PendingReservationsViewModel = new PendingReservationsViewModel(CurrentPage, Service);
            CompletedReservationsViewModel = new CompletedReservationsViewModel(CurrentPage, Service);

            TabContents = new List<BaseViewModel>()
            {
                PendingReservationsViewModel,
                CompletedReservationsViewModel
            };
        }

        public override void InitCommands()
        {
            PendingReservationsCommand = new CustomCommand(() => { SelectedTabIndex = 0; });

            CompletedReservationsCommand = new CustomCommand(() => { SelectedTabIndex = 1; });

            // The command parameter has to be the reservation's external id as a string. With
            // write access, any other parameter type makes the command do nothing at all.
            ShowRejectPopupCommand = new CustomCommand(
                async e =>
                {
                    (bool readAccess, bool writeAccess, _) = await AuthorizationManager.GetInsertUpdateAccesses("Reservations");

                    if (writeAccess)
                    {
                        if (e is string reservationExternalId)
                        {
                            CurrentReservationExternalId = reservationExternalId;
                            // The popup's confirm button is bound to RejectCommand and its cancel
                            // button to CancelPopupCommand. Both are read when the popup opens,
                            // and by then InitCommands has assigned them.
                            await ShowActionPopup(AppResources.ReservationsPageViewModel_RezervasyonuReddetmekIstediginizdenEmin, AppResources.BankDetailViewModel_Eminim, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", RejectCommand, CancelPopupCommand, "", "", true, true);
                        }
                    }
                    else
                    {
                        await ShowInformationPopup("InformationIcon.svg", AppResources.ReservationsPageViewModel_BuIslemIcinYetkiniz);
                    }
                });

            RejectCommand = new CustomCommand(
                async () =>
                {
                    // Rejection goes ahead only if an id was stored and it is not the text form of
                    // Guid.Empty.
                    if (!string.IsNullOrEmpty(CurrentReservationExternalId) && CurrentReservationExternalId != Guid.Empty.ToString())
                    {
                        await LoadData(true, false, RejectReservation);
                    }
                }
            );

            CancelPopupCommand = new CustomCommand(
                async () =>
                {
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                }
            );

            AcceptReservationCommand = new CustomCommand(
                async e =>
                {
                    (bool readAccess, bool writeAccess, _) = await AuthorizationManager.GetInsertUpdateAccesses("Reservations");

                    if (writeAccess)
                    {
                        // Unlike rejection there is no confirmation step, so the id is checked
                        // here, before it is stored and the approval starts.
                        if (e is string externalId && !string.IsNullOrEmpty(externalId) && externalId != Guid.Empty.ToString())
                        {
                            CurrentReservationExternalId = externalId;
                            await LoadData(true, false, ApproveReservation);
                        }
                    }
                    else
                    {
                        await ShowInformationPopup("InformationIcon.svg", AppResources.ReservationsPageViewModel_BuIslemIcinYetkiniz);
                    }
                });
            // The base commands are set up after this class's own commands.
            base.InitCommands();
        }

        public async Task RejectReservation()
        {
            // The result goes to ControlServiceResult whatever its outcome; the list changes,
            // popup, toast and event below happen only when it succeeded.
            ServiceResult<ReservationMessageData> result = await Service.RejectedReservation(CurrentReservationExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // The match is by external id within the currently loaded pending items. If none
                // matches, nothing is removed, but the toast and refresh event still follow.
                ReservationDto reservationDto = PendingReservationsViewModel.Reservations.FirstOrDefault(x => x.ExternalId == CurrentReservationExternalId);
                if (reservationDto != null)
                {
                    PendingReservationsViewModel.Reservations.Remove(reservationDto);
                }

                if (result.Data != null)
                {
                    // The false argument marks a rejection; ApproveReservation passes true to the
                    // same popup.
                    await PendingReservationsViewModel.ShowStatementPopup(CurrentReservationExternalId, false, result.Data);
                }

                ShowSuccessToast(AppResources.ReservationsPageViewModel_RezervasyonReddedilmistir, TimeSpan.FromSeconds(2));
                // Other listeners for "DashboardRefresh" are told that reservation counts may have
                // changed.
                Event.Send("DashboardRefresh");
            }
        }

        public async Task ApproveReservation()
        {
            // Follows the same steps as RejectReservation, but also reloads the completed tab so
            // the approved reservation can show up there.
            ServiceResult<ReservationMessageData> result = await Service.ApproveReservation(CurrentReservationExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                ReservationDto reservationDto = PendingReservationsViewModel.Reservations.FirstOrDefault(x => x.ExternalId == CurrentReservationExternalId);
                if (reservationDto != null)
                {
                    PendingReservationsViewModel.Reservations.Remove(reservationDto);
                }

                // The list is emptied and its pagination reset before the reload. Only approval
                // refreshes the completed tab.
                CompletedReservationsViewModel.Reservations.Clear();
                CompletedReservationsViewModel.ResetPagination();
                await CompletedReservationsViewModel.LoadListItems();

                if (result.Data != null)
                {
                    // The statement popup is opened only when the service sent message data, after
                    // the completed list has been reloaded.
                    await PendingReservationsViewModel.ShowStatementPopup(CurrentReservationExternalId, true, result.Data);
                }

                ShowSuccessToast(AppResources.ReservationsPageViewModel_RezervasyonOnaylanmistir, TimeSpan.FromSeconds(2));
                Event.Send("DashboardRefresh");
            }
        }
    }
}
