/*
 * Holds one incoming shipment in two forms: plain properties that are serialized, and JSON-ignored
 * ValidatableProperty wrappers that the edit form binds to and validates. FillInternalValues
 * copies the plain values into the wrappers, the user edits the wrappers, IsValid runs their
 * rules, and FillPostValues copies them back. Dates travel as a separate date part and time-of-day
 * part and are rejoined on the way back. Changing the cost or payment wrapper recomputes Balance,
 * and setting IncomingDate or DeliveryDate to a value also updates the matching wrappers.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using SkiaSharp;
using Syncfusion.SfNumericTextBox.XForms;
using System;
using Xamarin.Forms.Internals;

namespace ZalleVia.Modules.IncomingShipment.Models
{
    public class IncomingShipmentDetailDto : BindableBase
    {
        public string ExternalId { get; set; }
        public int TypeId { get; set; }
        public string CompanyExternalId { get; set; }
        public string ShipmentNumber { get; set; }
        public string TrackingNumber { get; set; }
        public string SenderName { get; set; }
        public string SenderPhoneNumber { get; set; }
        public string SenderAddress { get; set; }
        public string ReceiverExternalId { get; set; }
        public string ReceiverApartmentExternalId { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverApartmentName { get; set; }
        public string OtherReceiver { get; set; }
        public int StatusId { get; set; }
        public string RecipientExternalId { get; set; }
        public string RecipientName { get; set; }
        public string Currency { get; set; }
        public decimal CostAmount { get; set; }
        public decimal PaymentAmount { get; set; }
        public string Description { get; set; }
        private decimal _balance;
        /// <summary>
        /// Raises change notification so a bound view refreshes when the amount callbacks recompute
        /// it; FillPostValues never reads it back.
        /// </summary>
        public decimal Balance
        {
            get => _balance;
            set
            {
                _balance = value;
                OnPropertyChanged(nameof(Balance));
            }
        }

        private DateTime? _incomingDate;
        /// <summary>
        /// A value also pushes the full date-time into InternalIncomingDate and its time of day
        /// into InternalIncomingTime, while null leaves both wrappers as they were. The constructor
        /// creates the wrappers, and Json.NET runs it before setting properties, so they exist when
        /// this setter runs during deserialization.
        /// </summary>
        public DateTime? IncomingDate
        {
            get => _incomingDate;
            set
            {
                _incomingDate = value;
                if (_incomingDate.HasValue)
                {
                    InternalIncomingDate.Value = _incomingDate.Value;
                    InternalIncomingTime.Value = _incomingDate.Value.TimeOfDay;
                }
                OnPropertyChanged(nameof(IncomingDate));
            }
        }

        private DateTime? _deliveryDate;
        /// <summary>
        /// Mirrors IncomingDate: a value updates InternalDeliveryDate and InternalDeliveryTime, and
        /// null leaves them unchanged.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get => _deliveryDate;
            set
            {
                _deliveryDate = value;
                if (_deliveryDate.HasValue)
                {
                    InternalDeliveryDate.Value = _deliveryDate.Value;
                    InternalDeliveryTime.Value = _deliveryDate.Value.TimeOfDay;
                }
                OnPropertyChanged(nameof(DeliveryDate));
            }
        }

        /// <summary>
        /// The editor-side wrappers are excluded from JSON, so only the plain properties above
        /// appear in the serialized form.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalIncomingDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalIncomingTime { get; set; }

        [JsonIgnore]
        public ValidatableProperty<int> InternalTypeId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalCompanyId { get; set; }


        [JsonIgnore]
        public ValidatableProperty<string> InternalReceiverExternalId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalRecipientId { get; set; }


        [JsonIgnore]
        public ValidatableProperty<int> InternalStatusId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalDeliveryDate { get; set; }

        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalDeliveryTime { get; set; }

        [JsonIgnore]
        public ValidatableProperty<decimal> InternalCostAmount { get; set; }

        [JsonIgnore]
        public ValidatableProperty<decimal> InternalPaymentAmount { get; set; }

        /// <summary>
        /// Every wrapper must be created here, before AddValidations attaches rules and callbacks
        /// and before any date setter runs, because those setters write into the wrappers.
        /// </summary>
        public IncomingShipmentDetailDto()
        {
            InternalIncomingDate = new ValidatableProperty<DateTime>();
            InternalIncomingTime = new ValidatableProperty<TimeSpan>();
            InternalTypeId = new ValidatableProperty<int>();
            InternalCompanyId = new ValidatableProperty<string>();
            InternalReceiverExternalId = new ValidatableProperty<string>();
            InternalStatusId = new ValidatableProperty<int>();
            InternalRecipientId = new ValidatableProperty<string>();
            InternalDeliveryDate = new ValidatableProperty<DateTime>();
            InternalDeliveryTime = new ValidatableProperty<TimeSpan>();
            InternalCostAmount = new ValidatableProperty<decimal>();
            InternalPaymentAmount = new ValidatableProperty<decimal>();
            AddValidations();
        }

        /// <summary>
        /// Only six wrappers get rules. StatusId uses a not-zero rule rather than the empty check
        /// used for TypeId. The recipient, delivery date and time, and the two amounts have no
        /// rule.
        /// </summary>
        private void AddValidations()
        {
            InternalIncomingDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime>() { ValidationMessage = AppResources.TransparentDatePicker_TarihSeciniz });
            InternalIncomingTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan>() { ValidationMessage = AppResources.TransparentTimePicker_SaatSeciniz });
            InternalTypeId.Validations.Add(new IsNotNullOrEmptyRule<int>() { ValidationMessage = AppResources.OutgoingShipmentDetailDto_GonderiSekliSecmelisiniz });
            InternalCompanyId.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.IncomingShipmentDetailDto_GonderiFirmasiSecmelisiniz });
            InternalReceiverExternalId.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.CommunicationDto_AliciSecmelisiniz });
            InternalStatusId.Validations.Add(new IsNotZeroRule<int>() { ValidationMessage = AppResources.OutgoingShipmentDetailDto_GonderiDurumuSecmelisiniz });

            // Both callbacks compute the same difference, so editing either amount keeps Balance
            // current. A cost of 150 and a payment of 100 give 50, and a payment above the cost
            // gives a negative Balance.
            InternalCostAmount.ValueChangedCallBack = (e) =>
            {
                Balance = InternalCostAmount.Value - InternalPaymentAmount.Value;
            };
            InternalPaymentAmount.ValueChangedCallBack = (e) =>
            {
                Balance = InternalCostAmount.Value - InternalPaymentAmount.Value;
            };
        }

        /// <summary>
        /// Runs Validate on all six wrappers first and only then combines their IsValid flags, so
        /// every failing field is validated in the same pass instead of the check stopping at the
        /// first failure.
        /// </summary>
        public bool IsValid()
        {
            InternalIncomingDate.Validate();
            InternalIncomingTime.Validate();
            InternalTypeId.Validate();
            InternalCompanyId.Validate();
            InternalReceiverExternalId.Validate();
            InternalStatusId.Validate();

            return InternalIncomingDate.IsValid &&
                    InternalIncomingTime.IsValid &&
                    InternalTypeId.IsValid &&
                    InternalCompanyId.IsValid &&
                    InternalReceiverExternalId.IsValid &&
                    InternalStatusId.IsValid;
        }

        /// <summary>
        /// Splits each stored date into its day and time of day. For example, 09:45 on some day
        /// gives InternalIncomingDate at midnight of that day and an InternalIncomingTime of 09:45.
        /// </summary>
        public void FillInternalValues()
        {
            if (IncomingDate.HasValue)
            {
                InternalIncomingDate.Value = IncomingDate.Value.Date;
                InternalIncomingTime.Value = IncomingDate.Value.TimeOfDay;
            }

            if (DeliveryDate.HasValue)
            {
                InternalDeliveryDate.Value = DeliveryDate.Value.Date;
                InternalDeliveryTime.Value = DeliveryDate.Value.TimeOfDay;
            }
            else
            {
                InternalDeliveryDate.Value = DateTime.Now.Date;
                InternalDeliveryTime.Value = DateTime.Now.TimeOfDay;
            }

            InternalTypeId.Value = TypeId;
            InternalCompanyId.Value = CompanyExternalId;
            InternalReceiverExternalId.Value = ReceiverExternalId;
            InternalStatusId.Value = StatusId;
            InternalRecipientId.Value = RecipientExternalId;
            InternalCostAmount.Value = CostAmount;
            InternalPaymentAmount.Value = PaymentAmount;
        }

        /// <summary>
        /// Reverses FillInternalValues: each date is rebuilt as the picked day's midnight plus the
        /// picked time, so any day with a time of 14:30 yields 14:30 on that day.
        /// </summary>
        public void FillPostValues()
        {
            // Taking .Date drops any time already held in InternalIncomingDate, such as the full
            // date-time written by the IncomingDate setter, so the time is not counted twice.
            IncomingDate = InternalIncomingDate.Value.Date + InternalIncomingTime.Value;
            // The delivery date is kept only for the delivered status; any other status posts a
            // null DeliveryDate.
            if (InternalStatusId.Value == (int)ShipmentStatus.Delivered)
            {
                DeliveryDate = InternalDeliveryDate.Value.Date + InternalDeliveryTime.Value;
            }
            else
            {
                DeliveryDate = null;
            }

            TypeId = InternalTypeId.Value;
            CompanyExternalId = InternalCompanyId.Value;
            ReceiverExternalId = InternalReceiverExternalId.Value;
            StatusId = InternalStatusId.Value;
            RecipientExternalId = InternalRecipientId.Value;
            CostAmount = InternalCostAmount.Value;
            PaymentAmount = InternalPaymentAmount.Value;
        }
    }
}
