/*
 * Body of a reservation statement request. Its subject and text fields are validatable, carry
 * JsonIgnore and are never sent, so the caller copies the text into Text before posting.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationNotificationDto
    {
        public string ReservationExternalId { get; set; }

        public string Text { get; set; }

        public bool SmsSend { get; set; }

        public bool IsApproved { get; set; }

        [JsonIgnore]
        public ValidatableProperty<int> InternalReservationSubjectId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalReservationSubjectMessageText { get; set; }

        public ReservationNotificationDto()
        {
            // The subject starts at -1, the same value the view model sets when no subject is
            // selected.
            InternalReservationSubjectId = new ValidatableProperty<int>(-1);
            InternalReservationSubjectMessageText = new ValidatableProperty<string>();
            AddValidations();
        }

        private void AddValidations()
        {
            InternalReservationSubjectId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.ReservationNotificationDto_KonuSecmelisiniz
            });

            InternalReservationSubjectMessageText.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.ReservationNotificationDto_MesajGirmenizGerekmektedir
            });
        }

        /// <summary>
        /// Both Validate calls run before the results are combined, so each field's validation
        /// state is updated even when the first one fails.
        /// </summary>
        public bool ValidateFields()
        {
            InternalReservationSubjectId.Validate();
            InternalReservationSubjectMessageText.Validate();

            return InternalReservationSubjectId.IsValid &&
                InternalReservationSubjectMessageText.IsValid;
        }
    }
}
