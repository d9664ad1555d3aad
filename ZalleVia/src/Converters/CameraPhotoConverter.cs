using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// Turns image bytes into an ImageSource; anything else (a path, a URL, an ImageSource) is
    /// passed on for the target to convert.
    /// </summary>
    public class CameraPhotoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is byte[] bytes ? ImageSource.FromStream(() => new MemoryStream(bytes)) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
