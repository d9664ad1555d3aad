/*
 * Holds the data for creating a vehicle: UI-bound ValidatableProperty wrappers that
 * Newtonsoft.Json skips, and plain properties that are serialized. The constructor builds every
 * wrapper and then attaches the rules. Callers check IsValid first, then call FillPostValues to
 * copy the wrapper value into the posted field.
 */
using System.Collections.Generic;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Vehicles.Models
{
    public class VehicleCreateDto
    {
        /// <summary>
        /// The Internal* wrappers are marked JsonIgnore, so only the plain properties from
        /// PlateNumber down reach the serialized body.
        /// </summary>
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
        public ValidatableProperty<string> InternalVehicleBrandExternalId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleModelExternalId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalVehicleFuelTypeId { get; set; }
        /// <summary>
        /// Of these serialized fields, only PlateNumber is filled from a wrapper by FillPostValues;
        /// the rest are set directly on the object.
        /// </summary>
        public string PlateNumber { get; set; }
        public string OwnerExternalId { get; set; }
        public string ApartmentExternalId { get; set; }
        public int TypeId { get; set; }
        public int ModelYear { get; set; }
        public string BrandExternalId { get; set; }
        public string ModelExternalId { get; set; }
        public int FuelTypeId { get; set; }
        public List<ImageItem> ImageBytes { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Every wrapper is created before AddValidations runs, because that method adds rules to
        /// their Validations lists and a null wrapper would throw there or in IsValid.
        /// </summary>
        public VehicleCreateDto()
        {
            this.InternalPlateNumber = new ValidatableProperty<string>();
            this.InternalOwnerExternalId = new ValidatableProperty<string>();
            this.InternalApartmentExternalId = new ValidatableProperty<string>();
            this.InternalVehicleTypeId = new ValidatableProperty<int>();
            this.InternalModelYear = new ValidatableProperty<int>();
            this.InternalVehicleBrandExternalId = new ValidatableProperty<string>();
            this.InternalVehicleModelExternalId = new ValidatableProperty<string>();
            this.InternalVehicleFuelTypeId = new ValidatableProperty<int>();
            this.AddValidations();
        }

        /// <summary>
        /// Only plate number and owner get rules, each a not-null-or-empty check with a localized
        /// message; the other six wrappers carry no validations.
        /// </summary>
        private void AddValidations()
        {
            this.InternalPlateNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            { ValidationMessage = AppResources.VehicleCreateDto_PlakaGirmelisiniz });
            this.InternalOwnerExternalId.Validations.Add(new IsNotNullOrEmptyRule<string>
            { ValidationMessage = AppResources.VehicleCreateDto_KisiVeyaPersonelSecmelisiniz });
        }

        /// <summary>
        /// Both Validate calls run before the results are combined, so each field gets its own
        /// error state even when the first one already fails.
        /// </summary>
        public bool IsValid()
        {
            this.InternalPlateNumber.Validate();
            this.InternalOwnerExternalId.Validate();
            return this.InternalPlateNumber.IsValid && this.InternalOwnerExternalId.IsValid;
        }

        /// <summary>
        /// Copies only the plate number, so it belongs after IsValid and before the object is sent.
        /// </summary>
        public void FillPostValues()
        {
            PlateNumber = InternalPlateNumber.Value;
        }
    }
}
