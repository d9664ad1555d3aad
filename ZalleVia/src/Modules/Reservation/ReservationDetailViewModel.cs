/*
 * Backs a screen that shows one reservation and lets the user approve or reject it, step to the
 * next or previous one in the list, and then send a statement message. The constructor sets up the
 * commands and loads the reservation and the list count together. ReservationIndex and
 * TotalReservationCount together set the first and last flags that limit stepping through the
 * list. After an approve or reject, the service's message data opens a popup bound to this same
 * model. The popup's subject and text write into the shared Notification, which
 * SendReservationMessage then posts.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationDetailViewModel : Core.ViewModel.BaseViewModel
    {
        #region Declarations

        /// <summary>
        /// Chooses which list is counted and stepped through: the pending one or the other one the
        /// service returns.
        /// </summary>
        private readonly bool FromIsPending;
        /// <summary>
        /// Id of the reservation to load; it follows the shown reservation after each step and is
        /// reset when a statement popup opens.
        /// </summary>
        private string CurrentReservationExternalId { get; set; }
        /// <summary>
        /// Zero-based position of the shown reservation in the list whose size is
        /// TotalReservationCount.
        /// </summary>
        private int ReservationIndex { get; set; }
        private SendStatementPopup SendStatementPopupPage;
        private bool showApproveAndReject;

        public ReservationNotificationDto Notification { get; set; }
        public bool ShowApproveAndReject
        {
            get => showApproveAndReject;
            set
            {
                showApproveAndReject = value;
                OnPropertyChanged(nameof(ShowApproveAndReject));
            }
        }

        private int totalReservationCount;
        public int TotalReservationCount
        {
            get => totalReservationCount;
            set
            {
                totalReservationCount = value;
                OnPropertyChanged(nameof(TotalReservationCount));
            }
        }
        private ReservationDto _reservation;
        public ReservationDto Reservation
        {
            get => _reservation;
            set
            {
                _reservation = value;
                // Approve and reject controls appear only for a pending reservation; a null value
                // would throw here on reading Status.
                ShowApproveAndReject = value.Status == ReservationStatusType.Pending;

                OnPropertyChanged(nameof(Reservation));
            }
        }


        private ReservationMessageData _reservationMessageData;
        public ReservationMessageData ReservationMessageData
        {
            get => _reservationMessageData;
            set
            {
                _reservationMessageData = value;
                OnPropertyChanged(nameof(ReservationMessageData));
            }
        }

        private ReservationKeyValueDto _selectedReservationMessageSubject;
        public ReservationKeyValueDto SelectedReservationMessageSubject
        {
            get => _selectedReservationMessageSubject;
            set
            {
                _selectedReservationMessageSubject = value;

                try
                {
                    // With no subject, the message is cleared and the subject id is set to -1.
                    if (value == null)
                    {
                        ReservationMessageString = "";
                        Notification.InternalReservationSubjectId.Value = -1;
                    }
                    else
                    {
                        Notification.InternalReservationSubjectId.Value = value.Id;
                        // The message text is the list entry with the same Id as the subject; if
                        // none matches, the text becomes null.
                        ReservationMessageString = ReservationMessageData?.MessageList?.FirstOrDefault(a => a.Id == value.Id)?.Text;
                    }
                    OnPropertyChanged(nameof(SelectedReservationMessageSubject));
                }
                catch
                {
                    // Any exception, including a null Notification, only clears the message, and
                    // no change is raised for the subject.
                    ReservationMessageString = "";
                }
            }
        }

        private string _reservationMessageString;
        public string ReservationMessageString
        {
            get => _reservationMessageString;
            set
            {
                _reservationMessageString = value;
                // Keeps the text the user edits in step with Notification, so
                // SendReservationMessage reads the current value.
                if (Notification != null)
                {
                    Notification.InternalReservationSubjectMessageText.Value = value;
                }
                OnPropertyChanged(nameof(ReservationMessageString));
            }
        }

        private bool _sendSms;
        public bool SendSms
        {
            get => _sendSms;
            set
            {
                _sendSms = value;
                OnPropertyChanged(nameof(SendSms));
            }
        }

        private bool _isApproved;
        public bool IsApproved
        {
            get => _isApproved;
            set
            {
                _isApproved = value;
                OnPropertyChanged(nameof(IsApproved));
            }
        }

        private bool _isFirstItem;
        public bool IsFirstItem
        {
            get => _isFirstItem;
            set
            {
                _isFirstItem = value;
                OnPropertyChanged(nameof(IsFirstItem));
            }
        }

        private bool _isLastItem;
        public bool IsLastItem
        {
            get => _isLastItem;
            set
            {
                _isLastItem = value;
                OnPropertyChanged(nameof(IsLastItem));
            }
        }

        #endregion

        #region Command

        public System.Windows.Input.ICommand ReservationApproveCommand { get; set; }
        public System.Windows.Input.ICommand CancelPopupCommand { get; set; }
        public System.Windows.Input.ICommand SendReservationMessageCommand { get; set; }
        public System.Windows.Input.ICommand ShowRejectCommand { get; set; }
        public System.Windows.Input.ICommand ReservationRejectedCommand { get; set; }

        public System.Windows.Input.ICommand NextReservationCommand { get; set; }
        public System.Windows.Input.ICommand PreviousReservationCommand { get; set; }
        #endregion

        private readonly Modules.Reservation.IReservationService ReservationService;
        public ReservationDetailViewModel(Page currentPage, string externalId, int reservationIndex, bool isPending, IReservationService service) : base(currentPage)
        {
            ReservationService = service;
            CurrentReservationExternalId = externalId;
            FromIsPending = isPending;
            ReservationIndex = reservationIndex;
            // An empty notification exists from the start, so the subject and message setters have
            // something to write into before any popup opens.
            Notification = new ReservationNotificationDto();
            Init();
        }

        /// <summary>
        /// Runs from the constructor as async void, so the constructor returns before loading ends
        /// and errors are not passed back to the caller.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            // Loads the reservation and the list count; the count then sets the first and last
            // flags.
            await LoadData(false, true, GetReservation, GetReservationCount);
        }

        /// <summary>
        /// With no argument only the flags are recomputed; true moves one forward and false one
        /// back. Example: index 2 of 3 gives IsFirstItem false and IsLastItem true, since 3 &lt;= 2
        /// + 1.
        /// </summary>
        private void CheckReservationIndex(bool? isNext = null)
        {
            if (isNext != null)
            {
                if ((bool)isNext)
                    ReservationIndex += 1;
                else
                    ReservationIndex -= 1;
            }
            IsFirstItem = ReservationIndex == 0;
            IsLastItem = TotalReservationCount <= ReservationIndex + 1;
        }
        public override void InitCommands()
        {
            // Each action runs through LoadData, which takes the flags and then the work to run.
            ReservationApproveCommand = new CustomCommand(async () => await LoadData(true, false, ApproveReservation));
            CancelPopupCommand = new CustomCommand(async () => await CurrentPage.Navigation.PopAllPopupCustom());
            SendReservationMessageCommand = new CustomCommand(async () =>
            {
                // The message is sent only when the notification's own field check passes;
                // otherwise nothing happens.
                if (Notification.ValidateFields())
                    await LoadData(true, false, SendReservationMessage);
            });
            // The lambda reads ReservationRejectedCommand only when it runs, so assigning that
            // command on a later line still works.
            ShowRejectCommand = new CustomCommand(async () => await ShowActionPopup(AppResources.ReservationsPageViewModel_RezervasyonuReddetmekIstediginizdenEmin, AppResources.BankDetailViewModel_Eminim, AppResources.BaseViewModel_Hayir, "InformationIcon.svg",
                                                ReservationRejectedCommand, CancelPopupCommand, "", "", true, true));
            ReservationRejectedCommand = new CustomCommand(async () => await LoadData(true, false, RejectedReservation));
            NextReservationCommand = new CustomCommand(async () => await LoadData(true, false, NextReservation));
            PreviousReservationCommand = new CustomCommand(async () => await LoadData(true, false, PreviousReservation));
            base.InitCommands();
        }

        public async Task ShowStatementPopup(string reservationExternalId, bool isApproved, ReservationMessageData messageData)
        {
            CurrentReservationExternalId = reservationExternalId;
            ReservationMessageData = messageData;
            // A fresh notification ties the message to this reservation and to the approve or
            // reject outcome.
            Notification = new ReservationNotificationDto
            {
                ReservationExternalId = CurrentReservationExternalId,
                IsApproved = isApproved,
            };
            // The subject setter writes into Notification, so it comes after the new one.
            SelectedReservationMessageSubject = ReservationMessageData?.SubjectList?.FirstOrDefault();
            IsApproved = isApproved;
            // The popup binds to this model, so its fields and buttons use the same properties and
            // commands as the page.
            SendStatementPopupPage = new SendStatementPopup()
            {
                BindingContext = this
            };
            // Any open popups, such as the reject question, are closed before the statement popup
            // is shown.
            await CurrentPage.Navigation.PopAllPopupCustom();
            await CurrentPage.Navigation.PushPopupAsync(SendStatementPopupPage);
        }

        public async Task GetReservationCount()
        {
            // Counts the same list that FromIsPending selects for next and previous.
            ServiceResult<int> result = await ReservationService.GetReservationCount(FromIsPending);
            await ControlServiceResult(result);
            if (result.Success)
            {
                TotalReservationCount = result.Data;
                CheckReservationIndex();
            }
        }

        public async Task NextReservation()
        {
            // The next reservation is found relative to the shown one's id, not by
            // ReservationIndex.
            ServiceResult<ReservationDto> result = await ReservationService.GetNextReservation(Reservation.ExternalId, FromIsPending);
            await ControlServiceResult(result);
            // The index moves forward as soon as the call returns, before the result is checked,
            // whereas PreviousReservation moves back only on success.
            CheckReservationIndex(true);
            if (result.Success && result.Data != null)
            {
                Reservation = result.Data;
                CurrentReservationExternalId = Reservation.ExternalId;
            }
            else if (result.Success && result.Data == null)
            {
                await ShowErrorInformationPopup(AppResources.ReservationDetailViewModel_RezervasyonYuklenirkenBirSorun);
            }
        }

        public async Task PreviousReservation()
        {
            // Fetches the reservation that comes before the shown one in the same list.
            ServiceResult<ReservationDto> result = await ReservationService.GetPreviousReservation(Reservation.ExternalId, FromIsPending);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                Reservation = result.Data;
                CurrentReservationExternalId = Reservation.ExternalId;
                CheckReservationIndex(false);
            }
            else if (result.Success && result.Data == null)
            {
                await ShowErrorInformationPopup(AppResources.ReservationDetailViewModel_RezervasyonYuklenirkenBirSorun);
            }
        }

        public async Task GetReservation()
        {
            // Loads by the stored id, which at start is the one passed to the constructor.
            ServiceResult<ReservationDto> result = await ReservationService.GetReservation(CurrentReservationExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                Reservation = result.Data;
            }
            else if (result.Success && result.Data == null)
            {
                await ShowErrorInformationPopup(AppResources.ReservationDetailViewModel_RezervasyonYuklenirkenBirSorun);
            }
        }

        public async Task RejectedReservation()
        {
            ServiceResult<ReservationMessageData> result = await ReservationService.RejectedReservation(Reservation.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                ShowSuccessToast(AppResources.ReservationDetailViewModel_IlgiliRezervasyonReddedilmistir, TimeSpan.FromSeconds(2));
                // The statement popup opens only if the service returned message data.
                if (result.Data != null)
                    await ShowStatementPopup(Reservation.ExternalId, false, result.Data);

                Event.Send("PendingReservationsRefresh");
                Event.Send("DashboardRefresh");

                // The count is the one from before this reject, so a value of 1 means the list is
                // now empty and the user is sent to the reservations list.
                if (TotalReservationCount == 1)
                    await NavigationManager.NavigateTo(new ReservationsPage(), false);
                else
                {
                    // Setting -1 lets the next step land on index 0. Example: 5 pending, the count
                    // reloads to 4, the step raises the index to 0, IsFirstItem becomes true and
                    // IsLastItem is false, since 4 > 1.
                    ReservationIndex = -1;
                    await GetReservationCount();
                    // Steps from the reservation just rejected to the one after it, relative to
                    // its id.
                    NextReservationCommand.Execute(null);
                }
            }
        }

        public async Task ApproveReservation()
        {

            ServiceResult<ReservationMessageData> result = await ReservationService.ApproveReservation(Reservation.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                ShowSuccessToast(AppResources.ReservationDetailViewModel_IlgiliRezervasyonOnaylanmistir, TimeSpan.FromSeconds(2));

                if (result.Data != null)
                    await ShowStatementPopup(Reservation.ExternalId, true, result.Data);

                Event.Send("PendingReservationsRefresh");
                Event.Send("CompletedReservationsRefresh");
                Event.Send("DashboardRefresh");

                // As in the reject path, a count of 1 from before the approve means nothing
                // remains, so the user goes back one page instead.
                if (TotalReservationCount == 1)
                    await NavigationManager.GoBack();
                else
                {
                    // Same reset as after a reject: -1 makes the next step land on index 0 of the
                    // refreshed list.
                    ReservationIndex = -1;
                    await GetReservationCount();
                    NextReservationCommand.Execute(null);
                }
            }
        }

        public async Task SendReservationMessage()
        {
            // The SMS choice and the edited text are copied into the notification just before it
            // is sent.
            Notification.SmsSend = SendSms;
            Notification.Text = Notification.InternalReservationSubjectMessageText.Value;
            ServiceResult<object> result = await ReservationService.SendReservationResultMessage(Notification);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // On success the statement popup is closed before the confirmation is shown; on
                // failure it stays open.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await ShowSuccessInformationPopup(AppResources.PendingReservationsViewModel_EPostaGonderiminizBasariylaKaydedilmistir);
            }
        }
    }
}
