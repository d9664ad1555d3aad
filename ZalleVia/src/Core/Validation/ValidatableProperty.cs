using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalleVia.Core.Base;

namespace ZalleVia.Core.Validation
{
    /// <summary>
    /// A value with its rules. The Iconable* controls bind Value, IsValid and ErrorMessage by
    /// name; Errors holds the message of every failed rule, in rule order.
    /// </summary>
    public class ValidatableProperty<T> : BindableBase
    {
        private readonly bool validateOnValueChanged;
        private T _value;
        private bool _isValid = true;
        private List<string> _errors = new List<string>();

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        /// <summary>
        /// Runs after each change of Value, with the new value.
        /// </summary>
        public Action<T> ValueChangedCallBack { get; set; }

        public T Value
        {
            get => _value;
            set
            {
                if (!SetProperty(ref _value, value))
                    return;
                if (validateOnValueChanged)
                    Validate();
                ValueChangedCallBack?.Invoke(value);
            }
        }

        public bool IsValid { get => _isValid; private set => SetProperty(ref _isValid, value); }

        public List<string> Errors
        {
            get => _errors;
            private set
            {
                _errors = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        public string ErrorMessage => Errors.FirstOrDefault();

        /// <summary>
        /// With showValidationMessageAfterFirstChange every change of Value validates, so a message
        /// shows as soon as the field is edited; without it only Validate shows messages. No
        /// control reports focus to this object, so showValidationMessageJustWhenFocused changes
        /// nothing.
        /// </summary>
        public ValidatableProperty(bool showValidationMessageAfterFirstChange = true, bool showValidationMessageJustWhenFocused = false)
        {
            validateOnValueChanged = showValidationMessageAfterFirstChange;
        }

        /// <summary>
        /// Starts from the given value without validating it (for example -1 for "nothing chosen").
        /// </summary>
        public ValidatableProperty(T value) : this()
        {
            _value = value;
        }

        public bool Validate()
        {
            Errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = !Errors.Any();
            return IsValid;
        }

        /// <summary>
        /// Refreshes the bound value and its error state even when Value was set to what it held.
        /// </summary>
        public void RaiseValuePropertyChanged()
        {
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(IsValid));
            OnPropertyChanged(nameof(ErrorMessage));
        }

        public Task ClearWarning()
        {
            Errors = new List<string>();
            IsValid = true;
            return Task.CompletedTask;
        }
    }
}
