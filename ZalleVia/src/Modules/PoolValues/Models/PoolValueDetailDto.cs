/*
 * Models one pool-value record for editing. The JSON-facing fields MeasurementDate (sent as
 * "Date"), FacilityExternalId and Parameters are mirrored into ValidatableProperty wrappers that
 * are ignored by JSON and that the form edits and validates. FillInternalValues copies the loaded
 * fields into the wrappers. IsValid checks the facility and date rules. FillPostValues recombines
 * the wrappers into the serialized fields before the record is sent.
 */
using System;
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using MvvmHelpers;
using Newtonsoft.Json;

namespace ZalleVia.Modules.PoolValues.Models
{
    public class PoolValueDetailDto : BindableBase
    {
        private DateTime? _measurementDate;
        private string _facilityExternalId;
        private ObservableRangeCollection<MeasurementDto> _parameters;

        [JsonProperty("Date")]
        public DateTime? MeasurementDate
        {
            get => _measurementDate;
            set
            {
                _measurementDate = value;

                // A null date leaves the wrappers as they were, so clearing MeasurementDate does
                // not clear what the form shows.
                if (_measurementDate != null)
                {
                    // The time part is kept here. FillInternalValues strips it, and FillPostValues
                    // only reads the date part.
                    InternalMeasurementDate.Value = _measurementDate.Value;
                    InternalMeasurementTime.Value = _measurementDate.Value.TimeOfDay;
                }

                OnPropertyChanged(nameof(MeasurementDate));
            }
        }

        public string FacilityExternalId
        {
            get => _facilityExternalId;
            set
            {
                _facilityExternalId = value;
                OnPropertyChanged(nameof(FacilityExternalId));
            }
        }

        [JsonProperty("Parameter")]
        public ObservableRangeCollection<MeasurementDto> Parameters
        {
            get => _parameters;
            set
            {
                _parameters = value;
                OnPropertyChanged(nameof(Parameters));
            }
        }

        [JsonIgnore]
        public string ExternalId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalFacilityId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalMeasurementDate { get; set; }

        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalMeasurementTime { get; set; }

        public PoolValueDetailDto()
        {
            InternalFacilityId = new ValidatableProperty<string>(false, false);
            InternalMeasurementDate = new ValidatableProperty<DateTime?>(false, false);
            InternalMeasurementTime = new ValidatableProperty<TimeSpan>(false, false);

            AddValidations();
        }

        private void AddValidations()
        {
            // CompareValue is captured once, at construction, as the current time plus one day,
            // and it is not refreshed afterwards. OnlyDateCompare and IsReverse are applied inside
            // DateTimeCompareRule.
            DateTimeCompareRule<DateTime?> compareRule =
                new DateTimeCompareRule<DateTime?>
                {
                    ValidationMessage =
                        AppResources.PoolValueDetailDto_IleriTarihliOlcumYapilamaz,
                    CompareValue = DateTime.Now.AddDays(1),
                    OnlyDateCompare = true,
                    IsReverse = true
                };

            InternalMeasurementDate.Validations.Add(compareRule);
            // The facility must be neither null nor empty.
            InternalFacilityId.Validations.Add(new IsNotNullOrEmptyRule<string>
                {ValidationMessage = AppResources.PoolValueDetailDto_TesisSeciniz});
        }

        public bool IsValid()
        {
            // Both validations run before the results are combined, so each wrapper gets its own
            // error state even when the first one fails. The time and the parameter values are not
            // checked.
            InternalFacilityId.Validate();
            InternalMeasurementDate.Validate();

            return InternalFacilityId.IsValid && InternalMeasurementDate.IsValid;
        }

        public void FillInternalValues()
        {
            InternalFacilityId.Value = FacilityExternalId;

            if (MeasurementDate != null)
            {
                // For example, a stored measurement at 14:30 puts that day at midnight into
                // InternalMeasurementDate and 14:30 into InternalMeasurementTime.
                InternalMeasurementDate.Value = MeasurementDate.Value.Date;
                InternalMeasurementTime.Value = MeasurementDate.Value.TimeOfDay;
            }
        }

        public void FillPostValues()
        {
            // Copied even when empty, so the server receives whatever was selected.
            FacilityExternalId = InternalFacilityId.Value;

            // If no date was chosen, MeasurementDate keeps its previous value.
            if (InternalMeasurementDate.Value != null)
            {
                // The date part plus the time of day rebuilds one DateTime. For example, the day
                // at midnight plus 14:30 gives that day at 14:30. Assigning through the setter
                // also refreshes both wrappers.
                MeasurementDate = InternalMeasurementDate.Value.Value.Date + InternalMeasurementTime.Value;
            }
        }
    }
}
