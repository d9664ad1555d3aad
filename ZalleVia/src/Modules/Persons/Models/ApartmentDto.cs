/*
 * Describes an apartment by Name and BlockName plus an internal id that is kept out of JSON
 * serialization. The constructor attaches a not-zero rule to that id, so a zero id fails
 * validation with a localized message.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Persons.Models
{
    public class ApartmentDto
    {
        #region Properties
        public string Name { get; set; }
        public string BlockName { get; set; }

        /// <summary>
        /// aptId
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<int> InternalApartmentId { get; set; } = new ValidatableProperty<int>(false, false);

        #endregion Properties

        #region Constructors

        public ApartmentDto()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // Zero is also an int's default value, so this rule catches an id that was never set
            // or chosen.
            InternalApartmentId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.ApartmentDto_BagimsizBolumSecmelisiniz
            });
        }
        #endregion Constructors
    }
}
