/*
 * Holds one answer of a control-list question as a bindable model with a validated title. The
 * Title setter mirrors each value into InternalTitle, and IsValid checks InternalTitle against its
 * single not-null-or-empty rule. FillValidates copies the validated value back into Title. Setting
 * Index rebuilds the localized Header, and Index, Header and InternalTitle are left out of JSON.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.ControlList.Models
{
    public class AnswerDto : BindableBase, ISelectable
    {
        public string ExternalId { get; set; }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                // Keeps the validator in step, so a title loaded from data passes IsValid without
                // being retyped.
                InternalTitle.Value = _title;
                OnPropertyChanged();
            }
        }

        private bool _isSelected { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        private int _index { get; set; }

        [JsonIgnore]
        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                // Formats the localized answer template with the new index; for example, Index 3
                // yields that template filled with 3.
                Header = string.Format(AppResources.AnswerDto_Cevap, Index);
                OnPropertyChanged();
            }
        }

        private string _header;

        [JsonIgnore]
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public ValidatableProperty<string> InternalTitle { get; set; }

        public AnswerDto()
        {
            InternalTitle = new ValidatableProperty<string>();
            AddValidations();
        }

        private void AddValidations()
        {
            InternalTitle.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.AnswerDto_CevapAlaniniBosBirakmayiniz });
        }

        public bool IsValid()
        {
            InternalTitle.Validate();

            return InternalTitle.IsValid;
        }
        public void FillValidates()
        {
            // Goes through the Title setter, which writes the same value back into InternalTitle
            // and raises the change.
            Title = InternalTitle.Value;
        }
    }
}
