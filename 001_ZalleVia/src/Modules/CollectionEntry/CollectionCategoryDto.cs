using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Newtonsoft.Json;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionCategoryDto : BindableBase
    {
        /// <summary>
        /// Sent and read under the name VoucherCategoryExternalId, so renaming the property leaves
        /// the wire name unchanged.
        /// </summary>
        [JsonProperty("VoucherCategoryExternalId")]
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }

        [JsonIgnore]
        public string ValueFormatted => Value.DecimalToMoney(Currency);
        [JsonIgnore]
        public ValidatableProperty<decimal> InternalValueForPost { get; set; }

        public CollectionCategoryDto()
        {
            InternalValueForPost = new ValidatableProperty<decimal>(false, true);
            AddValidations();
        }

        private void AddValidations()
        {
            // CompareValue is copied from Value while the constructor runs, before an object
            // initializer can set Value, so both rules compare against the default Value, not the
            // one assigned later.
            InternalValueForPost.Validations.Add(new LessThanRule<decimal>
            {
                CompareValue = Value,
                ValidationMessage = AppResources.BankCategoriesViewModel_EksikTutar
            });
            InternalValueForPost.Validations.Add(new OverThanRule<decimal>
            {
                CompareValue = Value,
                ValidationMessage = AppResources.BankCategoriesViewModel_FazlaTutar
            });

            // Inside the constructor Value still holds its default of zero, so this immediate
            // validation is skipped.
            if (Value > 0)
                InternalValueForPost.Validate();
        }
    }
}
