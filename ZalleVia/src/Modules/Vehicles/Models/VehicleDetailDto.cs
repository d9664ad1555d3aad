/*
 * Holds one vehicle as loaded for display and editing, with nested owner, apartment and lookup
 * values, and change notification through BindableBase. Like the create model, it pairs
 * JsonIgnore'd ValidatableProperty wrappers with serialized fields. FillInternalValues moves
 * loaded values into the wrappers for editing, IsValid checks the plate and owner wrappers, and
 * FillPostValues copies the edited plate back.
 */
using System;
using System.Collections.Generic;
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Vehicles.Models
{
    public class VehicleDetailDto : BindableBase
    {
        [JsonIgnore]
        public ValidatableProperty<string> InternalPlateNumber { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalOwnerExternalId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalApartmentExternalId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalVehicleTypeId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalModelYear { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleBrandId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleModelId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalVehicleFuelTypeId { get; set; }
        public string ExternalId { get; set; }
        public bool IsActive { get; set; }
        public string PlateNumber { get; set; }
        public PersonListDto Owner { get; set; }
        public SearchApartmentDto Apartment { get; set; }
        public KeyValueDto Type { get; set; }
        /// <summary>
        /// ModelYear is a string here, while the create and update models carry it as an int.
        /// </summary>
        public string ModelYear { get; set; }
        public KeyValueDto Brand { get; set; }
        public KeyValueDto Model { get; set; }
        public KeyValueDto FuelType { get; set; }
        public List<ImageUrlItem> ImageUrls { get; set; }
        /// <summary>
        /// Images is JsonIgnore'd, so image bytes held on this object are never serialized, while
        /// ImageUrls is.
        /// </summary>
        [JsonIgnore]
        public List<ImageItem> Images { get; set; }
        public string Description { get; set; }

        public VehicleDetailDto()
        {
            this.InternalPlateNumber = new ValidatableProperty<string>();
            this.InternalOwnerExternalId = new ValidatableProperty<string>();
            this.InternalApartmentExternalId = new ValidatableProperty<string>();
            this.InternalVehicleTypeId = new ValidatableProperty<int>();
            this.InternalModelYear = new ValidatableProperty<int>();
            this.InternalVehicleBrandId = new ValidatableProperty<string>();
            this.InternalVehicleModelId = new ValidatableProperty<string>();
            this.InternalVehicleFuelTypeId = new ValidatableProperty<int>();
            this.AddValidations();
        }

        private void AddValidations()
        {
            this.InternalPlateNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            { ValidationMessage = AppResources.VehicleCreateDto_PlakaGirmelisiniz });
            // Uses the same plate rule and message as the create model, but a different resource
            // message for the owner rule.
            this.InternalOwnerExternalId.Validations.Add(new IsNotNullOrEmptyRule<string>
            { ValidationMessage = AppResources.VehicleDetailDto_KisiSecmelisiniz });
        }

        public bool IsValid()
        {
            this.InternalPlateNumber.Validate();
            this.InternalOwnerExternalId.Validate();
            return this.InternalPlateNumber.IsValid && this.InternalOwnerExternalId.IsValid;
        }

        /// <summary>
        /// Only the plate is written back; the owner wrapper value is not copied to any serialized
        /// field.
        /// </summary>
        public void FillPostValues()
        {
            PlateNumber = InternalPlateNumber.Value;
        }

        /// <summary>
        /// Owner must be non-null, since its FullName is read directly. The owner wrapper receives
        /// Owner.FullName, so the not-empty owner rule passes whenever that name is non-empty.
        /// </summary>
        public void FillInternalValues()
        {
            InternalPlateNumber.Value = PlateNumber;
            InternalOwnerExternalId.Value = Owner.FullName;
        }
    }
}
