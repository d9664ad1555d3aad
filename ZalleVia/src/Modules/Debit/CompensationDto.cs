/*
 * Holds compensation settings for a debit form. It pairs plain values (Apply, StartDate, Rate and
 * the selected type ids) with ValidatableProperty wrappers that carry the validation rules.
 * Choosing a KeyValueDto through SelectedCalculateType2 or SelectedDateType2 copies its Id into
 * the matching wrapper. For editing, FillValidatablePropertiesForEdit copies the stored values
 * into the wrappers and looks up the chosen items, so the CalculateType and DateType lists must be
 * filled before it runs. ValidateFields then checks every wrapper. The wrappers are kept out of
 * JSON, so only the plain values are serialized.
 */
namespace ZalleVia.Modules.Debit
{
    using ZalleVia.Core.Base;
    using ZalleVia.Core.Validation;
    using ZalleVia.Core.Validation.Rules;
    using ZalleVia.Entities;
    using ZalleVia.Globalization;
    using MvvmHelpers;
    using Newtonsoft.Json;
    using System;
    using System.Linq;

    public class CompensationDto : BindableBase
    {
        private bool _apply;
        private KeyValueDto _selectedCalculteType;
        private KeyValueDto _selectedDateType;
        /// <summary>
        /// Apply raises a change notification, but StartDate, Rate and the id properties below are
        /// auto properties and raise none.
        /// </summary>
        public bool Apply
        {
            get => _apply;
            set
            {
                _apply = value;
                OnPropertyChanged(nameof(Apply));
            }
        }

        public DateTime? StartDate { get; set; }

        public decimal Rate { get; set; }

        /// <summary>
        /// These raw ids are read only by FillValidatablePropertiesForEdit; the selection setters
        /// never write back to them.
        /// </summary>
        public int? SelectedCalculatedType { get; set; }

        public int? SelectedDateType { get; set; }

        public KeyValueDto SelectedCalculateType2
        {
            get => _selectedCalculteType;
            set
            {
                _selectedCalculteType = value;
                // A null selection stores 0 rather than throwing, so clearing the picker resets
                // the wrapper.
                InternalCalculateType.Value = value?.Id ?? 0;
                InternalCalculateType.RaiseValuePropertyChanged();

                OnPropertyChanged(nameof(SelectedCalculateType2));
            }
        }

        public KeyValueDto SelectedDateType2
        {
            get => _selectedDateType;
            set
            {
                _selectedDateType = value;
                InternalDateType.Value = value?.Id ?? 0;
                InternalDateType.RaiseValuePropertyChanged();

                OnPropertyChanged(nameof(SelectedDateType2));
            }
        }

        public ObservableRangeCollection<KeyValueDto> CalculateType { get; set; } = new ObservableRangeCollection<KeyValueDto>();

        public ObservableRangeCollection<KeyValueDto> DateType { get; set; } = new ObservableRangeCollection<KeyValueDto>();

        /// <summary>
        /// The wrappers are marked JsonIgnore, so none of them appear in serialized output.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalStartDate { get; set; } = new ValidatableProperty<DateTime?>(true, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalRate { get; set; } = new ValidatableProperty<int>(true, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalCalculateType { get; set; } = new ValidatableProperty<int>(true, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalDateType { get; set; } = new ValidatableProperty<int>(true, false);

        public CompensationDto()
        {
            // The rules are registered once here; each further call to AddValidations appends
            // another copy of every rule.
            AddValidations();
        }
        public class CreditCardDto
        {
            public string CardHolderName { get; set; }
            public string CardNumber { get; set; }
            public string ExpireDate { get; set; }
        }

        public void AddValidations()
        {
            InternalStartDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?> { ValidationMessage = AppResources.Dto_BaslangicTarihiSecmelisiniz });
            InternalRate.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.Dto_TazminatYuzdesiGirmelisiniz });
            InternalCalculateType.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.Dto_UygulamaSekliSecmelisiniz });
            InternalDateType.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.Dto_HesapTarihiSecmelisiniz });
        }

        /// <summary>
        /// All four Validate calls run before the results are combined, so each wrapper gets its
        /// own outcome even when an earlier one fails.
        /// </summary>
        public bool ValidateFields()
        {
            InternalStartDate.Validate();
            InternalRate.Validate();
            InternalCalculateType.Validate();
            InternalDateType.Validate();

            return InternalStartDate.IsValid && InternalCalculateType.IsValid && InternalDateType.IsValid && InternalRate.IsValid;
        }

        public void FillValidatablePropertiesForEdit()
        {
            InternalStartDate.Value = StartDate;
            // decimal.ToInt32 truncates toward zero, so 12.7 becomes 12 and 0.4 becomes 0; a Rate
            // outside the int range throws OverflowException.
            InternalRate.Value = decimal.ToInt32(Rate);

            InternalStartDate.RaiseValuePropertyChanged();
            InternalRate.RaiseValuePropertyChanged();

            // Going through the selection setters also fills the wrappers. If no item matches the
            // stored id, or the list is still empty, the setter gets null and the wrapper gets 0.
            SelectedCalculateType2 = CalculateType.FirstOrDefault(x => x.Id == SelectedCalculatedType);
            SelectedDateType2 = DateType.FirstOrDefault(x => x.Id == SelectedDateType);
        }

    }
}
