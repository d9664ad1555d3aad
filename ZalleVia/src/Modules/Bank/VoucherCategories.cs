/*
 * A bindable voucher category that holds its open debt in Value and the amount being posted
 * against it in a validatable property. Validation rules compare the posted amount with Value and
 * are attached only when AddValidations is called.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Bank
{
    public class VoucherCategories : BindableBase
    {
        private bool isOpened;

        public int Id { get; set; }

        public string VoucherCategoryExternalId { get; set; }

        public string Name { get; set; }

        public decimal Value { get; set; }

        public string Currency { get; set; } = "TL";

        [JsonIgnore]
        public bool IsFooter { get; set; }

        [JsonIgnore]
        public decimal ValueForPost
        {
            get
            {
                return InternalValueForPost.Value;
            }
        }

        [JsonIgnore]
        public string ValueFormatted => Utility.Extensions.DecimalToMoney(Value, Currency);

        [JsonIgnore]
        public ValidatableProperty<decimal> InternalValueForPost { get; set; } = new ValidatableProperty<decimal>(false, true);

        [JsonIgnore]
        public bool IsOpened
        {
            get { return isOpened; }
            set
            {
                isOpened = value;
                OnPropertyChanged(nameof(IsOpened));
            }
        }

        /// <summary>
        /// Runs every attached rule and reports the result, which is presumably true when no rules
        /// have been added.
        /// </summary>
        public bool ValidateFields()
        {
            InternalValueForPost.Validate();
            return InternalValueForPost.IsValid;
        }

        public void AddValidations()
        {
            // Both rules compare the posted amount with Value and carry separate messages, one for
            // too little and one for too much.
            InternalValueForPost.Validations.Add(new LessThanRule<decimal> { CompareValue = Value, ValidationMessage = Globalization.AppResources.BankCategoriesViewModel_EksikTutar });
            InternalValueForPost.Validations.Add(new OverThanRule<decimal> { CompareValue = Value, ValidationMessage = Globalization.AppResources.BankCategoriesViewModel_FazlaTutar });

            // Validates straight away only when there is debt, so zero-debt categories show no
            // message until ValidateFields runs.
            if (Value > 0)
                InternalValueForPost.Validate();
        }
    }
}
