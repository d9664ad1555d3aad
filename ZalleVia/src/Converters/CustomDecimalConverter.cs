using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// Shows a decimal in the current culture and reads typed text back with that culture's
    /// decimal separator. Text that is still being typed ("12,") or does not parse leaves the
    /// value as it is; an empty entry is 0.
    /// </summary>
    public class CustomDecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is decimal d ? d.ToString(CultureInfo.CurrentCulture) : value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
                return 0m;
            if (text.EndsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                return Binding.DoNothing;
            return decimal.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out var d) ? d : Binding.DoNothing;
        }
    }
}
