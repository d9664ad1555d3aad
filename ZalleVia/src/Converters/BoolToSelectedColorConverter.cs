using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// A selected item takes the brand colour, any other the default label colour.
    /// </summary>
    public class BoolToSelectedColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Current.Resources[value is bool b && b ? "VelledorColor" : "LabelDefaultTextColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
