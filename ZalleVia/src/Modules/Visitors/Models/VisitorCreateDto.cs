/*
 * Form model for creating a visitor. User input goes into the Internal* validatable wrappers, and
 * IsValid runs their rules. FillPostValues then copies the values into the plain properties that
 * are serialized and posted, joining each picked date with its picked time. Setting EntranceDate
 * or ExitDate also pushes the value back into the wrappers, so the pickers show it. Callers should
 * run IsValid and then FillPostValues before sending the object, because the plain properties are
 * only set by FillPostValues.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.Visitors.Models
{
    public class VisitorCreateDto : BindableBase
    {
        #region Props
        public string FullName { get; set; }
        public string EntranceCardExternalId { get; set; }
        public string AuthorityGroupExternalId { get; set; }
        public bool IsForbiddenUser { get; set; }
        public string IdentificationNumber { get; set; }
        public string DrivingLicenseNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string RelatedPersonExternalId { get; set; }
        public string RelatedApartmentExternalId { get; set; }
        public int ExitWarningId { get; set; }
        public string PlateNumber { get; set; }
        public string VehicleBrandExternalId { get; set; }
        public string VehicleModelExternalId { get; set; }
        public string Description { get; set; }

        private DateTime? _entranceDate;
        /// <summary>
        /// A non-null value is split into the date wrapper and the time wrapper. The date wrapper
        /// still keeps the full value with its time, which is harmless because FillPostValues reads
        /// only its Date part. A null value leaves both wrappers as they were.
        /// </summary>
        public DateTime? EntranceDate
        {
            get
            {
                return _entranceDate;
            }
            set
            {
                _entranceDate = value;
                if (_entranceDate != null)
                {
                    InternalEntranceDate.Value = _entranceDate.Value;
                    InternalEntranceTime.Value = _entranceDate.Value.TimeOfDay;
                }

                OnPropertyChanged(nameof(EntranceDate));
            }
        }
        private DateTime? _exitDate;
        /// <summary>
        /// This works like EntranceDate, except that the exit wrappers are nullable, so the value
        /// is stored without unwrapping.
        /// </summary>
        public DateTime? ExitDate
        {
            get
            {
                return _exitDate;
            }
            set
            {
                _exitDate = value;
                if (_exitDate != null)
                {
                    InternalExitDate.Value = _exitDate;
                    InternalExitTime.Value = _exitDate.Value.TimeOfDay;
                }
                OnPropertyChanged(nameof(ExitDate));
            }
        }

        #region Validatable Props
        /// <summary>
        /// The wrappers are excluded from JSON, so the posted body holds only the flat properties
        /// filled by FillPostValues.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalFullName { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalRelatedPersonExternalId { get; set; }   
        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalEntranceDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan> InternalEntranceTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalExitDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalExitTime { get; set; }
        #endregion
        #endregion

        #region Ctors
        public VisitorCreateDto()
        {
            InternalFullName = new ValidatableProperty<string>();
            InternalRelatedPersonExternalId = new ValidatableProperty<string>();
            InternalEntranceDate = new ValidatableProperty<DateTime>();
            InternalEntranceTime = new ValidatableProperty<TimeSpan>();
            InternalExitDate = new ValidatableProperty<DateTime?>();
            InternalExitTime = new ValidatableProperty<TimeSpan?>();

            // Rules are added only after every wrapper exists, because AddValidations writes into
            // each wrapper's Validations list.
            AddValidations();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the name, the related person, the entrance date and the entrance time get rules.
        /// The exit wrappers are never validated, so an exit date is optional.
        /// </summary>
        private void AddValidations()
        {
            InternalFullName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.VisitorDetailDto_ZiyaretciAdiGirmelisiniz
            });

            InternalRelatedPersonExternalId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.VisitorDetailDto_IlgiliKisiSecmelisiniz
            });

            InternalEntranceDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime>
            {
                ValidationMessage = AppResources.TransparentDatePicker_TarihSeciniz
            });

            InternalEntranceTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan>
            {
                ValidationMessage = AppResources.TransparentTimePicker_SaatSeciniz
            });
        }

        /// <summary>
        /// All four Validate calls run before the combined check. This way every invalid field gets
        /// its message, instead of stopping at the first failure as the &amp;&amp; chain alone
        /// would.
        /// </summary>
        public bool IsValid()
        {
            InternalFullName.Validate();
            InternalRelatedPersonExternalId.Validate();
            InternalEntranceDate.Validate();
            InternalEntranceTime.Validate();

            return InternalFullName.IsValid && InternalRelatedPersonExternalId.IsValid && InternalEntranceDate.IsValid && InternalEntranceTime.IsValid;
        }

        /// <summary>
        /// Copies the wrapper values into the properties that are sent. Assigning through the
        /// EntranceDate and ExitDate setters also refreshes the wrappers.
        /// </summary>
        public void FillPostValues()
        {
            FullName = InternalFullName.Value;
            RelatedPersonExternalId = InternalRelatedPersonExternalId.Value;
            // The picked day's Date is midnight, so adding a time span of 14:30 gives that day at
            // 14:30.
            EntranceDate = InternalEntranceDate.Value.Date + InternalEntranceTime.Value;
            // Exit is written only when an exit day was picked. If the exit time is still null,
            // the lifted DateTime + TimeSpan? addition gives null, so ExitDate is set to null.
            if (InternalExitDate?.Value != null)
                ExitDate = InternalExitDate.Value.Value.Date + InternalExitTime.Value;
        }
        #endregion
    }
}
