/*
 * A one-way converter that turns a flag into a required-field mark; ConvertBack never writes to
 * the source.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// A required item gets the "*" mark, any other nothing.
    /// </summary>
    public class BoolToRequiredConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives "*"; false, null or a non-bool value gives an empty string.
            return value is bool b && b ? "*" : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
