/*
 * Composite view for an amount and its currency, with bindable properties for style, currency,
 * amount and text color. The layout comes from the compiled XAML. Only TextColor is pushed into
 * the inner myMoneyLabel element in code, through its change callback.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoneyLabel : ContentView
	{
        /// <summary>
        /// The default is read from Application.Current.Resources when the static field
        /// initializes. The application and its MediumLabelStyle resource must therefore exist
        /// before this type is first used.
        /// </summary>
        public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create(nameof(LabelStyle),
            typeof(Style), typeof(MoneyLabel), Application.Current.Resources["MediumLabelStyle"]);

        public Style LabelStyle
        {
            get => (Style)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }


        public static readonly BindableProperty CurrencyProperty = BindableProperty.Create(nameof(Currency),
            typeof(string), typeof(MoneyLabel), "TL");

        public string Currency
        {
            get => (string)GetValue(CurrencyProperty);
            set => SetValue(CurrencyProperty, value);
        }


        /// <summary>
        /// Binds two-way, so changes made on the control flow back to the bound source. The default
        /// is an empty string.
        /// </summary>
        public static readonly BindableProperty MoneyProperty = BindableProperty.Create(nameof(Money),
            typeof(string), typeof(MoneyLabel), string.Empty, BindingMode.TwoWay);

        public string Money
        {
            get => (string)GetValue(MoneyProperty);
            set => SetValue(MoneyProperty, value);
        }


        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(MoneyLabel), Color.FromHex("#3b3b3b"), BindingMode.TwoWay, null, TextColorChanged);

        public Color TextColor
        {
			get => (Color)GetValue(TextColorProperty);
			set => SetValue(TextColorProperty, value);
		}

		/// <summary>
		/// Skips the update when myMoneyLabel is still null, as it is before InitializeComponent
		/// runs, or when the new value is not a Color.
		/// </summary>
		static void TextColorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is MoneyLabel thisItem && thisItem.myMoneyLabel != null && newValue is Color tcolor)
			{
				thisItem.myMoneyLabel.TextColor = tcolor;
			}
		}
		public MoneyLabel()
        {
        	InitializeComponent();
        }
    }
}
