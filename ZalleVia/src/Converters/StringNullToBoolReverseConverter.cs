/*
 * Inverse of StringNullToBoolConverter: a non-string value reads as null and gives true, while a
 * string of spaces gives false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// True when the text is null or empty.
    /// </summary>
    public class StringNullToBoolReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
