using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// True while the number differs from its default (0), e.g. a countdown still running. The
    /// parameter "reverse" gives true at 0 instead.
    /// </summary>
    public class DefaultDoubleToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isDefault = value == null || System.Convert.ToDouble(value) == default;
            return "reverse".Equals(parameter) ? isDefault : !isDefault;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
