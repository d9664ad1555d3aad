using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// True gives full opacity and false none. A parameter of true (bool or "true") reverses it.
    /// </summary>
    public class BoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool reverse = parameter is bool p ? p : bool.TryParse(parameter as string, out var s) && s;
            return (value is bool b && b) != reverse ? 1.0 : 0.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
