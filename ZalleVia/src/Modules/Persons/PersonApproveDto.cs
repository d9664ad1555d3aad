/*
 * Holds the form state for approving a person: three validated inputs collect the chosen user,
 * apartment and user type, ValidateFields checks them, and GetPersonApproveForPost copies their
 * values into a fresh instance for sending. The user rule is always present, while callers switch
 * the type and apartment rules with AddApartmentValidations and RemoveApartmentValidations before
 * validating.
 */
using Newtonsoft.Json;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Persons
{
    public class PersonApproveDto
    {
        public string CurrentProfileExternalId { get; set; }
        public string TargetProfileExternalId { get; set; }
        public string TargetApartmentExternalId { get; set; }
        public int ProfileTypeId { get; set; }
        public int Type { get; set; }

        
        /// <summary>
        /// JsonIgnore keeps these inputs out of the serialized payload, so only the plain
        /// properties above are posted.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalUserSearchId { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore]
        public ValidatableProperty<string> InternalApartmentSearchId { get; set; } = new ValidatableProperty<string>();
        /// <summary>
        /// Starts at -1, the value GetPersonApproveForPost treats as no selection.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<int> InternalUserTypeId { get; set; } = new ValidatableProperty<int>(-1);

        public PersonApproveDto()
        {
            AddValidations();
        }

        public bool ValidateFields()
        {
            // All three are validated before combining, so each property gets its own result even
            // when an earlier one fails.
            InternalUserSearchId.Validate();
            InternalUserTypeId.Validate();
            InternalApartmentSearchId.Validate();

            return InternalUserSearchId.IsValid && InternalUserTypeId.IsValid && InternalApartmentSearchId.IsValid;
        }

        public PersonApproveDto GetPersonApproveForPost()
        {
            return new PersonApproveDto()
            {
                TargetProfileExternalId = InternalUserSearchId.Value,
                TargetApartmentExternalId = InternalApartmentSearchId.Value,
                ProfileTypeId = InternalUserTypeId.Value == -1 ? 0 : InternalUserTypeId.Value
            };
        }

        void AddValidations()
        {
            InternalUserSearchId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz
            });
        }

        public void AddApartmentValidations()
        {
            // Each call appends more rules, so calling twice without RemoveApartmentValidations
            // leaves duplicate rules.
            InternalUserTypeId.Validations.Add(new IsNotNegativeRule<int>
            {
                ValidationMessage = AppResources.PersonApproveDto_KullaniciTipiSecmelisiniz
            });
            InternalApartmentSearchId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.ApartmentDto_BagimsizBolumSecmelisiniz
            });
        }
        public void RemoveApartmentValidations()
        {
            // Clear removes every rule on these two properties, not only those
            // AddApartmentValidations added.
            InternalUserTypeId.Validations.Clear();
            InternalApartmentSearchId.Validations.Clear();
        }
    }
}
