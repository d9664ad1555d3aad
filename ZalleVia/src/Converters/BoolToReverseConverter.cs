/*
 * Negates a bool in both directions, so it suits two-way bindings; null or any non-bool reads as
 * false and becomes true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    public class BoolToReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
