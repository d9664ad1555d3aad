using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// Icon for a contact row by its parameter (phone, sms or email): the plain icon when the
    /// value is there, the "Disable" one when it is missing.
    /// </summary>
    public class ContactSvgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = parameter as string == "email" ? "Mail" : parameter as string == "sms" ? "Sms" : "Phone";
            return string.IsNullOrWhiteSpace(value as string) ? $"{name}DisableIcon.svg" : $"{name}Icon.svg";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
