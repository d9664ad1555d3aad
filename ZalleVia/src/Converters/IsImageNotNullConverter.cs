/*
 * A one-way converter that tells whether a bound image value exists; ConvertBack never updates the
 * source.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// True when there is an image to show.
    /// </summary>
    public class IsImageNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null is false, so an empty byte array or a blank path still counts as present.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
