/*
 * Model for viewing and editing an existing visitor. It is filled from the server's JSON, and the
 * nested KeyValueDto, PersonListDto and SearchApartmentDto objects carry the linked records.
 * Json.NET calls the parameterless constructor before it sets properties, so the wrappers already
 * exist when the EntranceDate and ExitDate setters copy the server's dates into them.
 * FillInternalValues loads the name and related person into their wrappers, and IsValid then
 * checks the same four required fields as the create form. Unlike the create form, every wrapper
 * here is nullable.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.Visitors.Models
{
    public class VisitorDetailDto : BindableBase
    {
        #region Props
        public string ExternalId { get; set; }
        public string FullName { get; set; }
        public KeyValueDto EntranceCard { get; set; }
        public KeyValueDto AuthorityGroup { get; set; }
        public string PlateNumber { get; set; }
        public KeyValueDto VehicleBrand { get; set; }
        public KeyValueDto VehicleModel { get; set; }
        public bool IsForbiddenUser { get; set; }
        public string IdentificationNumber { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public string PhoneNumber { get; set; }
        public PersonListDto RelatedPerson { get; set; }
        public SearchApartmentDto RelatedApartment { get; set; }
        public KeyValueDto ExitWarning { get; set; }
        public string Description { get; set; }
        public DateTime? ExpectedEnteranceDate { get; set; }
        public bool IsQrAvailable { get; set; }
        public bool HasCardIntegration { get; set; }
        public bool CanCreateExitWarning { get; set; }

        private DateTime? _entranceDate;
        /// <summary>
        /// A non-null value is copied whole into the date wrapper, and its TimeOfDay goes into the
        /// time wrapper. A null value leaves both wrappers unchanged, so values from an earlier
        /// assignment stay.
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
                    InternalEntranceDate.Value = _entranceDate;
                    InternalEntranceTime.Value = _entranceDate.Value.TimeOfDay;
                }

                OnPropertyChanged(nameof(EntranceDate));
            }
        }
        private DateTime? _exitDate;
        /// <summary>
        /// This mirrors EntranceDate for the exit pickers.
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
        /// The wrappers are ignored by JSON, so server data reaches them only through the date
        /// setters and FillInternalValues.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalFullName { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalRelatedPersonExternalId { get; set; }   
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalEntranceDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalEntranceTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalExitDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalExitTime { get; set; }
        #endregion
        #endregion

        #region Ctors
        public VisitorDetailDto()
        {
            InternalFullName = new ValidatableProperty<string>();
            InternalRelatedPersonExternalId = new ValidatableProperty<string>();
            InternalEntranceDate = new ValidatableProperty<DateTime?>();
            InternalEntranceTime = new ValidatableProperty<TimeSpan?>();
            InternalExitDate = new ValidatableProperty<DateTime?>();
            InternalExitTime = new ValidatableProperty<TimeSpan?>();

            // The rules need the wrappers created just above, so this call must come after them.
            AddValidations();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The rules are the same as on the create form, but they are typed on nullable date and
        /// time, so an unset picker is a null value to check.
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

            InternalEntranceDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>
            {
                ValidationMessage = AppResources.TransparentDatePicker_TarihSeciniz
            });

            InternalEntranceTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan?>
            {
                ValidationMessage = AppResources.TransparentTimePicker_SaatSeciniz
            });
        }

        /// <summary>
        /// Each Validate runs before the &amp;&amp; chain, so all four fields show their messages
        /// at once.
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
        /// This should be called after the object is loaded, because the name wrapper is not filled
        /// from JSON or any setter.
        /// </summary>
        public void FillInternalValues()
        {
            InternalFullName.Value = FullName;
            // The related-person wrapper receives the person's display name, not an external id.
            // It gets null when RelatedPerson is null, which then fails its not-empty rule.
            InternalRelatedPersonExternalId.Value = RelatedPerson?.FullName;
        }
        #endregion
    }
}
