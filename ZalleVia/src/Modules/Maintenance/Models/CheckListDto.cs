/*
 * One checklist item that can be ticked, with optional required-item validation. IsSelected
 * mirrors its value into InternalIsSelected, a validatable wrapper. Setting IsRequired to true
 * attaches a rule demanding that the wrapper be true. Validate then runs the wrapper's rules and
 * reports the outcome.
 */
#region USINGS

using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System.Linq;

#endregion

namespace ZalleVia.Modules.Maintenance.Models
{
    public class CheckListDto : BindableBase, ISelectable
    {
        [JsonIgnore]
        public ValidatableProperty<bool> InternalIsSelected { get; set; } = new ValidatableProperty<bool>(false, false);
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Kept in step with InternalIsSelected so Validate checks the current tick state.
                _isSelected = value;
                InternalIsSelected.Value = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public string ExternalId { get; set; }
        public string Text { get; set; }
        private bool isRequired;
        public bool IsRequired
        {
            get
            {
                return isRequired;
            }
            set
            {
                isRequired = value;
                AddValidations();
            }
        }
        [JsonIgnore]
        public string SecondText { get; set; }

        public bool Validate()
        {
            InternalIsSelected.Validate();
            return InternalIsSelected.IsValid;
        }

        public void AddValidations()
        {
            if (IsRequired)
            {
                // The guard stops the rule being added twice when IsRequired is set true more than
                // once, for example by deserialization and then again by code.
                if (!InternalIsSelected.Validations.Any())
                {
                    InternalIsSelected.Validations.Add(new IsTrueValidationRule<bool>
                    {
                        ValidationMessage = AppResources.CheckListDto_ZorunluAlanlariDoldurmanizGerekmektedir
                    });
                }
            }
        }
    }
}
