using System;
using System.Collections.Generic;

namespace ZalleVia.Core.Validation.Rules
{
    /// <summary>
    /// Fails when the value is less than CompareValue (an amount short of what is owed).
    /// </summary>
    public class LessThanRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public T CompareValue { get; set; }

        public bool Check(T value) => Comparer<T>.Default.Compare(value, CompareValue) >= 0;
    }

    /// <summary>
    /// Fails when the value is over CompareValue (an amount above what is owed).
    /// </summary>
    public class OverThanRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public T CompareValue { get; set; }

        public bool Check(T value) => Comparer<T>.Default.Compare(value, CompareValue) <= 0;
    }

    /// <summary>
    /// An end date must not be before CompareValue (the start date); with IsReverse the date must
    /// be before CompareValue. OnlyDateCompare drops the time of day. A missing date passes.
    /// </summary>
    public class DateTimeCompareRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public T CompareValue { get; set; }
        public bool OnlyDateCompare { get; set; }
        public bool IsReverse { get; set; }

        public bool Check(T value)
        {
            if (!(value is DateTime date) || !(CompareValue is DateTime compare))
                return true;
            if (OnlyDateCompare)
            {
                date = date.Date;
                compare = compare.Date;
            }
            return IsReverse ? date < compare : date >= compare;
        }
    }

    /// <summary>
    /// The value must equal CompareValue (a repeated password); null counts as empty.
    /// </summary>
    public class StringCompareValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public string CompareValue { get; set; }

        public bool Check(T value) => (value?.ToString() ?? string.Empty) == (CompareValue ?? string.Empty);
    }
}
