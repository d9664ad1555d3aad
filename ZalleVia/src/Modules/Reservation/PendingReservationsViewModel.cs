/*
 * Lists pending reservations page by page, like the completed list, and drives a popup for sending
 * a statement about a reservation with its approved flag. ShowStatementPopup must run first. It
 * creates the Notification that the subject and message setters write into, fills the subject and
 * message lists, preselects the first subject and pushes a popup bound to this view model. The
 * send command validates the Notification. SendReservationMessage then copies the SMS choice and
 * edited text into the serialized fields, posts them, and on success closes the popups and shows a
 * confirmation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class PendingReservationsViewModel : BaseViewModel, IListPagination
    {
        ObservableRangeCollection<ReservationDto> _reservations;
        bool _isApproved;
        bool _sendSms;
        ReservationMessageData _reservationMessageData;
        string _reservationMessageString;
        ReservationKeyValueDto _selectedReservationMessageSubject;
        IReservationService Service;

        /// <summary>
        /// Created after the first load and again on each ShowStatementPopup call, with this view
        /// model as binding context.
        /// </summary>
        public SendStatementPopup SendStatementPopupPage;

        public string CurrentReservationExternalId { get; set; }
        /// <summary>
        /// Null until ShowStatementPopup runs; the ReservationMessageString and
        /// SelectedReservationMessageSubject setters write into it.
        /// </summary>
        public ReservationNotificationDto Notification { get; set; }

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

        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                _isApproved = value;
                OnPropertyChanged();
            }
        }

        public bool SendSms
        {
            get { return _sendSms; }
            set
            {
                _sendSms = value;
                OnPropertyChanged();
            }
        }

        public ReservationMessageData ReservationMessageData
        {
            get { return _reservationMessageData; }
            set
            {
                _reservationMessageData = value;
                OnPropertyChanged();
            }
        }

        public string ReservationMessageString
        {
            get { return _reservationMessageString; }
            set
            {
                _reservationMessageString = value;

                // Mirrors the edited text into the Notification's validatable field, which
                // validation and SendReservationMessage read; skipped while no Notification
                // exists.
                if (Notification != null)
                    Notification.InternalReservationSubjectMessageText.Value = value;

                OnPropertyChanged();
            }
        }

        public ReservationKeyValueDto SelectedReservationMessageSubject
        {
            get
            {
                return _selectedReservationMessageSubject;
            }
            set
            {
                _selectedReservationMessageSubject = value;

                try
                {
                    // Clearing the subject empties the message and sets the subject id back to -1,
                    // the value a new Notification starts with.
                    if (value == null)
                    {
                        ReservationMessageString = "";
                        Notification.InternalReservationSubjectId.Value = -1;
                    }
                    else
                    {
                        Notification.InternalReservationSubjectId.Value = value.Id;

                        // Picks the message whose Id equals the subject's Id, so subject 3 loads
                        // the text of message 3; with no match or no lists the text becomes null.
                        // Going through the property also copies the text into the Notification.
                        ReservationMessageString = ReservationMessageData?.MessageList?.FirstOrDefault(i => i.Id == value.Id)?.Text;
                    }

                    OnPropertyChanged();
                }
                catch
                {
                    // A null Notification makes the Id assignment throw; the message is then
                    // emptied and no change notification is raised for the subject.
                    ReservationMessageString = "";
                }
            }
        }

        #endregion

        #region COMMANDS

        public ICommand CancelPopupCommand { get; set; }

        public ICommand SendReservationMessageCommand { get; set; }

        public ICommand DetailCommand { get; set; }

        #endregion

        public PendingReservationsViewModel(Page currentPage, IReservationService service) : base(currentPage)
        {
            Service = service;

            if (Reservations == null)
                Reservations = new ObservableRangeCollection<ReservationDto>();

            Init();

            Event.Subscribe("PendingReservationsRefresh", async () =>
            {
                // Replaces the collection rather than clearing it; the setter raises the change
                // notification so bound views see the new empty list before it is refilled.
                Reservations = new ObservableRangeCollection<ReservationDto>();

                await LoadData(true, false, LoadListItems);
            });
        }

        async void Init()
        {
            InitCommands();

            await LoadData(true, false, LoadListItems);

            // Created only after the first load finishes; ShowStatementPopup replaces it with a
            // fresh instance each time.
            SendStatementPopupPage = new SendStatementPopup { BindingContext = this };
        }

        public override void InitCommands()
        {
            CancelPopupCommand = new CustomCommand(async () => await CurrentPage.Navigation.PopAllPopupCustom());

            SendReservationMessageCommand = new CustomCommand(async () =>
            {
                // Both fields are validated before anything is sent; if either fails, nothing is
                // posted and the popup stays as it is.
                if (Notification.ValidateFields())
                {
                    await LoadData(true, false, SendReservationMessage);
                }
            });

            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is ReservationDto reservation &&
                Reservations != null && Reservations.Any())
                {
                    // Same as the completed list's detail call except for the true flag; IndexOf
                    // is -1 if the item is no longer in the list.
                    await NavigationManager.NavigateTo(new ReservationInfoView(reservation.ExternalId, Reservations.IndexOf(reservation), true));
                }
            });

            base.InitCommands();
        }

        public async Task ShowStatementPopup(string reservationExternalId, bool isApproved, ReservationMessageData messageData)
        {
            CurrentReservationExternalId = reservationExternalId;

            // A new Notification per popup keeps the text and validation state of an earlier
            // statement from carrying over.
            Notification = new ReservationNotificationDto
            {
                ReservationExternalId = CurrentReservationExternalId,
                IsApproved = isApproved
            };

            ReservationMessageData = messageData;
            // Must follow the Notification and message data assignments, because the setter writes
            // the subject id into the Notification and looks the text up in MessageList. With no
            // subjects it receives null, leaving an empty message and id -1.
            SelectedReservationMessageSubject = ReservationMessageData?.SubjectList?.FirstOrDefault();

            IsApproved = isApproved;
            SendStatementPopupPage = new SendStatementPopup { BindingContext = this };

            // Open popups are dismissed before the new one is pushed.
            await CurrentPage.Navigation.PopAllPopupCustom();
            await CurrentPage.Navigation.PushPopupAsync(SendStatementPopupPage);
        }

        public async Task LoadListItems()
        {
            // The true flag is the only difference from the completed list's request.
            var result = await Service.GetReservations(true, PageNumber);

            await ControlServiceResult(result);

            if (result.Success)
            {
                result.CheckIsLastPage(ref EndOfPage);
                Reservations.AddRange(result.Data);
            }
        }

        public async Task SendReservationMessage()
        {
            // Text and SmsSend are the serialized fields while the validatable properties carry
            // JsonIgnore, so the edited values are copied over before posting.
            Notification.SmsSend = SendSms;
            Notification.Text = Notification.InternalReservationSubjectMessageText.Value;

            var result = await Service.SendReservationResultMessage(Notification);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // Closes the statement popup before the confirmation is shown.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await ShowSuccessInformationPopup(AppResources.PendingReservationsViewModel_EPostaGonderiminizBasariylaKaydedilmistir);
            }
        }
    }
}
