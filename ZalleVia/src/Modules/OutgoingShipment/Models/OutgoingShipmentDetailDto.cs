/*
 * Holds one outgoing shipment in the flat form that is read from and written to JSON, alongside a
 * set of validatable wrappers that a form edits. FillInternalValues copies the flat fields into
 * the wrappers. IsValid runs the required-field rules on eight of those wrappers. FillPostValues
 * copies the edited values back, rebuilding the two date-time fields from separate date and time
 * parts. The cost and payment wrappers recompute Balance when either changes, and the wrappers are
 * marked JsonIgnore, so only the flat fields take part in JSON.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.OutgoingShipment.Models
{
    /// <summary>
    /// Only Balance, OutgoingDate and DeliveryDate call OnPropertyChanged; setting any of the other
    /// auto-properties raises no change notification from this class.
    /// </summary>
    public class OutgoingShipmentDetailDto : BindableBase
    {
        public string ExternalId { get; set; }
        public int TypeId { get; set; }
        public string CompanyExternalId { get; set; }
        public string ShipmentNumber { get; set; }
        public string SenderName { get; set; }
        public string ReceiverApartmentName { get; set; }
        public string SenderExternalId { get; set; }
        public string SenderApartmentExternalId { get; set; }
        public string OtherSender { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverPhoneNumber { get; set; }
        public string ReceiverAddress { get; set; }
        public string Currency { get; set; }
        public int StatusId { get; set; }
        public string TrackingNumber { get; set; }
        public string TrackingLink { get; set; }

        public decimal CostAmount { get; set; }
        public decimal PaymentAmount { get; set; }
        /// <summary>
        /// Kept as cost minus payment by the callbacks set in AddValidations; setting CostAmount or
        /// PaymentAmount directly does not recompute it, only changes to their wrappers do.
        /// </summary>
        public decimal Balance { get => _balance; set { _balance = value; OnPropertyChanged(); } }

        public string Description { get; set; }
        public string UserDescription { get; set; }

        private DateTime? _outgoingDate;
        public DateTime? OutgoingDate
        {
            get => _outgoingDate; set
            {
                _outgoingDate = value;

                // A non-null value is pushed into the date and time wrappers so the form shows it,
                // while assigning null leaves the wrappers with their previous values. The full
                // DateTime, time included, goes into the date wrapper, but FillPostValues reads
                // only its Date part, so the time comes from the time wrapper.
                if (_outgoingDate.HasValue)
                {
                    InternalOutgoingDate.Value = _outgoingDate.Value;
                    InternalOutgoingTime.Value = _outgoingDate.Value.TimeOfDay;
                }

                OnPropertyChanged();
            }
        }

        private DateTime? _deliveryDate;
        public DateTime? DeliveryDate
        {
            get => _deliveryDate; set
            {
                _deliveryDate = value;

                // Same handling as OutgoingDate: null leaves the delivery wrappers unchanged.
                if (_deliveryDate.HasValue)
                {
                    InternalDeliveryDate.Value = _deliveryDate.Value;
                    InternalDeliveryTime.Value = _deliveryDate.Value.TimeOfDay;
                }

                OnPropertyChanged();
            }
        }

        private decimal _balance;

        /// <summary>
        /// JsonIgnore keeps Newtonsoft from writing these wrappers or filling them on
        /// deserialization; they exist only for editing and validation.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalOutgoingDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalOutgoingTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalDeliveryDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalDeliveryTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalTypeId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalCompanyId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalSenderExternalId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<decimal> InternalCostAmount { get; set; }
        [JsonIgnore]
        public ValidatableProperty<decimal> InternalPaymentAmount { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalStatusId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalReceiverName { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalReceiverPhoneNumber { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalReceiverAddress { get; set; }

        /// <summary>
        /// Every wrapper must exist before AddValidations and before either date setter runs, since
        /// both dereference them. Newtonsoft calls this parameterless constructor before assigning
        /// properties, so the wrappers are in place when deserialized dates reach the setters.
        /// </summary>
        public OutgoingShipmentDetailDto()
        {
            InternalOutgoingDate = new ValidatableProperty<DateTime>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalOutgoingTime = new ValidatableProperty<TimeSpan>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalDeliveryDate = new ValidatableProperty<DateTime>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalDeliveryTime = new ValidatableProperty<TimeSpan>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalTypeId = new ValidatableProperty<int>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalCompanyId = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalSenderExternalId = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalCostAmount = new ValidatableProperty<decimal>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalPaymentAmount = new ValidatableProperty<decimal>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            InternalStatusId = new ValidatableProperty<int>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalReceiverName = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalReceiverPhoneNumber = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalReceiverAddress = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);

            AddValidations();
        }

        /// <summary>
        /// Required-field rules go on eight wrappers; delivery date and time, company, cost and
        /// payment get none and never affect IsValid.
        /// </summary>
        private void AddValidations()
        {
            InternalOutgoingDate.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<DateTime>
            {
                ValidationMessage = AppResources.TransparentDatePicker_TarihSeciniz
            });

            InternalOutgoingTime.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<TimeSpan>
            {
                ValidationMessage = AppResources.TransparentTimePicker_SaatSeciniz
            });

            InternalTypeId.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<int>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_GonderiSekliSecmelisiniz
            });

            InternalSenderExternalId.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_GonderenSecmelisiniz
            });

            // Status uses IsNotZeroRule rather than IsNotNullOrEmptyRule, so its check is made
            // against zero.
            InternalStatusId.Validations.Add(new Core.Validation.Rules.IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_GonderiDurumuSecmelisiniz
            });

            InternalReceiverName.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_AliciAdiGirmelisiniz
            });

            InternalReceiverPhoneNumber.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_AliciTelefonuGirmelisiniz
            });

            InternalReceiverAddress.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.OutgoingShipmentDetailDto_AliciAdresiGirmelisiniz
            });

            // Both amount callbacks use the same formula so that editing either one keeps Balance
            // current: a cost of 150 and a payment of 100 give a Balance of 50, and a payment
            // above the cost gives a negative Balance.
            InternalCostAmount.ValueChangedCallBack = e =>
            {
                Balance = InternalCostAmount.Value - InternalPaymentAmount.Value;
            };

            InternalPaymentAmount.ValueChangedCallBack = e =>
            {
                Balance = InternalCostAmount.Value - InternalPaymentAmount.Value;
            };
        }

        /// <summary>
        /// Each Validate call is a separate statement so that every field has its validation state
        /// updated; folding them into the &amp;&amp; chain below would stop at the first invalid
        /// field and leave the later ones unchecked.
        /// </summary>
        public bool IsValid()
        {
            InternalOutgoingDate.Validate();
            InternalOutgoingTime.Validate();
            InternalTypeId.Validate();
            InternalSenderExternalId.Validate();
            InternalStatusId.Validate();
            InternalReceiverName.Validate();
            InternalReceiverPhoneNumber.Validate();
            InternalReceiverAddress.Validate();

            // Reads only the state produced by the calls above; delivery date and time, amounts
            // and company play no part in the result.
            return InternalOutgoingDate.IsValid && InternalOutgoingTime.IsValid && InternalTypeId.IsValid &&
                InternalSenderExternalId.IsValid && InternalStatusId.IsValid &&
                InternalReceiverName.IsValid && InternalReceiverPhoneNumber.IsValid && InternalReceiverAddress.IsValid;
        }

        /// <summary>
        /// Copies the flat values into the wrappers, so it has to run before the form edits them
        /// and before IsValid reads them.
        /// </summary>
        public void FillInternalValues()
        {
            // The outgoing date is split into a midnight date and a time of day; when it is null,
            // both wrappers keep whatever they already held.
            if (OutgoingDate.HasValue)
            {
                InternalOutgoingDate.Value = OutgoingDate.Value.Date;
                InternalOutgoingTime.Value = OutgoingDate.Value.TimeOfDay;
            }

            if (DeliveryDate.HasValue)
            {
                InternalDeliveryDate.Value = DeliveryDate.Value.Date;
                InternalDeliveryTime.Value = DeliveryDate.Value.TimeOfDay;
            }
            else
            {
                // A missing delivery date is replaced in the wrappers by the current local date
                // and time as a starting value, while DeliveryDate itself stays null.
                InternalDeliveryDate.Value = DateTime.Now.Date;
                InternalDeliveryTime.Value = DateTime.Now.TimeOfDay;
            }

            InternalTypeId.Value = TypeId;

            InternalSenderExternalId.Value = SenderExternalId;

            InternalStatusId.Value = StatusId;

            // Balance is not copied here; it changes only through the amount wrappers' callbacks.
            InternalCostAmount.Value = CostAmount;
            InternalPaymentAmount.Value = PaymentAmount;
            InternalCompanyId.Value = CompanyExternalId;

            InternalReceiverName.Value = ReceiverName;
            InternalReceiverPhoneNumber.Value = ReceiverPhoneNumber;
            InternalReceiverAddress.Value = ReceiverAddress;
        }

        /// <summary>
        /// Copies the edited wrapper values back into the flat fields, the reverse of
        /// FillInternalValues.
        /// </summary>
        public void FillPostValues()
        {
            // The date-time is rebuilt as the date part plus the time of day: a picked day with
            // any time, plus a time of 14:30, gives that day at 14:30. The assignment goes through
            // the OutgoingDate setter, which writes the result back into both wrappers and raises
            // change notification.
            OutgoingDate = InternalOutgoingDate.Value.Date + InternalOutgoingTime.Value;

            // A delivery date is kept only when the status id equals 2; any other status clears
            // DeliveryDate, even if the form still holds delivery values.
            if (InternalStatusId.Value == 2)
            {
                DeliveryDate = InternalDeliveryDate.Value.Date + InternalDeliveryTime.Value;
            }
            else
            {
                DeliveryDate = null;
            }

            TypeId = InternalTypeId.Value;

            SenderExternalId = InternalSenderExternalId.Value;

            StatusId = InternalStatusId.Value;

            CostAmount = InternalCostAmount.Value;
            PaymentAmount = InternalPaymentAmount.Value;
            CompanyExternalId = InternalCompanyId.Value;

            ReceiverName = InternalReceiverName.Value;
            ReceiverPhoneNumber = InternalReceiverPhoneNumber.Value;
            ReceiverAddress = InternalReceiverAddress.Value;
        }
    }
}
