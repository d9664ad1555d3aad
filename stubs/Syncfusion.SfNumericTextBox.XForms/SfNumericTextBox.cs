// Stands in for Syncfusion's SfNumericTextBox (paid, not used): a plain view whose Value the host
// types into; the display settings are kept, not drawn.
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericTextBox.XForms
{
    public enum Parsers { Decimal, Double, Parse }

    /// <summary>
    /// No entry is drawn, and Value is neither clamped to Maximum nor rounded to
    /// MaximumNumberDecimalDigits; Syncfusion's control shows a text entry and applies these
    /// settings.
    /// </summary>
    public class SfNumericTextBox : View
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(SfNumericTextBox), null, BindingMode.TwoWay);

        public static readonly BindableProperty MaximumProperty =
            BindableProperty.Create(nameof(Maximum), typeof(double), typeof(SfNumericTextBox), double.MaxValue);

        public static readonly BindableProperty MaximumNumberDecimalDigitsProperty =
            BindableProperty.Create(nameof(MaximumNumberDecimalDigits), typeof(int), typeof(SfNumericTextBox), 2);

        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public int MaximumNumberDecimalDigits { get => (int)GetValue(MaximumNumberDecimalDigitsProperty); set => SetValue(MaximumNumberDecimalDigitsProperty, value); }

        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
        public Color WatermarkColor { get; set; }
        public string Watermark { get; set; }
        public string FormatString { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Parsers ParserMode { get; set; }
        public bool AllowNull { get; set; }
        public bool EnableGroupSeparator { get; set; }
        public double FontSize { get; set; }
        public string FontFamily { get; set; }
        public CultureInfo Culture { get; set; }
    }
}
