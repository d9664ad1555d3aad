/*
 * Represents one category's amount, pairing the amount held in Value with a separately entered
 * amount for posting that is validated against it. The constructor creates that entry and attaches
 * a less-than rule and an over-than rule. The Value setter keeps both rules' compare value equal
 * to Value, so assigning Value after construction changes what the entry is checked against.
 */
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
        /// Read from and written to JSON under a different property name.
        /// </summary>
        [JsonProperty("VoucherCategoryExternalId")]
        public string ExternalId { get; set; }
        public string Name { get; set; }
        private decimal _value;
        private LessThanRule<decimal> _lessThanRule;
        private OverThanRule<decimal> _overThanRule;
        public decimal Value
        {
            get => _value;
            set
            {
                _value = value;
                // The rules exist from the constructor onward, and object initializers run after
                // the constructor, so this never meets an unset rule.
                _lessThanRule.CompareValue = value;
                _overThanRule.CompareValue = value;
            }
        }
        public string Currency { get; set; }

        [JsonIgnore]
        public string ValueFormatted => Value.DecimalToMoney(Currency);
        /// <summary>
        /// Kept out of JSON; FillValues in CollectionCreateDto copies its value into Value on a
        /// fresh instance.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<decimal> InternalValueForPost { get; set; }

        public CollectionCategoryDto()
        {
            InternalValueForPost = new ValidatableProperty<decimal>(false, true);
            AddValidations();
        }

        private void AddValidations()
        {
            // CompareValue starts from the default Value here and is kept in step by the Value
            // setter, so both rules compare against the Value assigned later.
            _lessThanRule = new LessThanRule<decimal>
            {
                CompareValue = Value,
                ValidationMessage = AppResources.BankCategoriesViewModel_EksikTutar
            };
            InternalValueForPost.Validations.Add(_lessThanRule);
            _overThanRule = new OverThanRule<decimal>
            {
                CompareValue = Value,
                ValidationMessage = AppResources.BankCategoriesViewModel_FazlaTutar
            };
            InternalValueForPost.Validations.Add(_overThanRule);

            if (Value > 0)
                InternalValueForPost.Validate();
        }
    }
}
