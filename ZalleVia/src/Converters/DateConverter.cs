using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// A date as text in the binding culture, in the form the parameter names; no parameter gives
    /// the plain numeric date. A value that is not a date is shown as it is.
    /// </summary>
    public class DateConverter : IValueConverter
    {
        private static readonly Dictionary<string, string> Formats = new Dictionary<string, string>
        {
            { "time", "HH:mm" },
            { "long", "d MMMM yyyy" },
            { "longtime", "d MMMM yyyy HH:mm" },
            { "numberdate", "dd.MM.yyyy" },
            { "numberdateandtime", "dd.MM.yyyy HH:mm" },
            { "dateandtime", "d MMM yyyy HH:mm" },
            { "dateandlongday", "d MMMM yyyy, dddd" },
            { "onlydaynumber", "dd" },
            { "shortmonthandyear", "MMM yyyy" },
            { "timeverticalline", "dd.MM.yyyy | HH:mm" },
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTimeOffset offset)
                value = offset.LocalDateTime;
            if (!(value is DateTime date))
                return value?.ToString() ?? string.Empty;

            string format = parameter is string key && Formats.TryGetValue(key, out var f) ? f : "dd.MM.yyyy";
            return date.ToString(format, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
