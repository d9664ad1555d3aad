using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Converters
{
    /// <summary>
    /// An amount as text in the same fixed format as Extensions.DecimalToMoney ("1.234,50"),
    /// without the currency, which MoneyLabel shows itself. The parameter "plusSign" puts "+"
    /// before a positive amount. Text is shown as it is.
    /// </summary>
    public class MoneyConverter : IValueConverter
    {
        private static readonly CultureInfo MoneyCulture = new CultureInfo("tr-TR");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value is string)
                return value ?? string.Empty;

            decimal amount = System.Convert.ToDecimal(value);
            string text = amount.ToString("#,0.00", MoneyCulture);
            return "plusSign".Equals(parameter) && amount > 0 ? "+" + text : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return decimal.TryParse(value as string, NumberStyles.Number, MoneyCulture, out var amount) ? amount : 0m;
        }
    }
}
