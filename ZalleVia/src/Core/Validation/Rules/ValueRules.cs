using System.Collections.Generic;

namespace ZalleVia.Core.Validation.Rules
{
    /// <summary>
    /// Fails on null, an empty string, or a value type left at its default (0, an unset date or
    /// time), which is what a picker holds when nothing was chosen.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => value is string text ? text.Length > 0 : !EqualityComparer<T>.Default.Equals(value, default);
    }

    public class IsNotZeroRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => !EqualityComparer<T>.Default.Equals(value, default);
    }

    public class IsNotNegativeRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => Comparer<T>.Default.Compare(value, default) >= 0;
    }

    public class IsTrueValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => value is bool isTrue && isTrue;
    }
}
