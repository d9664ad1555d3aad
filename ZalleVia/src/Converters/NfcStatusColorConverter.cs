/*
 * Turns an NfcStatus binding value into a Xamarin.Forms color. Read gets its own fixed color, and
 * every other status or non-NfcStatus value gets a fallback color.
 */
using System;
using System.Globalization;
using ZalleVia.Modules.ControlPoints.Models;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    public class NfcStatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-empty string parameter is parsed as hex and replaces the built-in fallback, so
            // one converter can serve views with different idle colors.
            var defaultColor = parameter is string colorHex && !string.IsNullOrEmpty(colorHex) ?  Color.FromHex(colorHex) : Color.FromHex("#8E8E93");

            if (value is NfcStatus nfcStatus)
            {
                return nfcStatus == NfcStatus.Read ? Color.FromHex("#00b15f") : defaultColor;
            }

            return defaultColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter works one way only, so binding a color back throws.
            throw new NotSupportedException();
        }
    }
}
