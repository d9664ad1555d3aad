/*
 * Adds bindable border settings to an Entry and sets BorderColor from both focus and validity. The
 * focus handlers record focus and switch between the focused and default colors, but only while
 * the entry is valid. When IsValid changes, validChanged picks the error color, or the color that
 * matches the current focus state. Border width and corner radius are only stored here as bindable
 * properties.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class RoundedEntry : Entry
    {
        /// <summary>
        /// Its change callback recalculates BorderColor at once, so changing validity does not wait
        /// for a focus change.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(RoundedEntry), true, BindingMode.OneWay, propertyChanged: validChanged);

        public static readonly BindableProperty BorderErrorProperty = BindableProperty.Create("BorderErrorColor", typeof(Color), typeof(RoundedEntry), Color.FromHex("#e42929"), BindingMode.OneWay);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(RoundedEntry), Color.FromHex("#d8e2e7"), BindingMode.OneWay);

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth", typeof(float), typeof(RoundedEntry), 1f, BindingMode.OneWay);

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(float), typeof(RoundedEntry), 10f, BindingMode.OneWay);

        public static readonly BindableProperty FocusedBorderColorProperty = BindableProperty.Create("FocusedBorderColor", typeof(Color), typeof(RoundedEntry), Color.FromHex("#00A5DF"), BindingMode.OneWay);

        /// <summary>
        /// Kept because the static validChanged callback needs the focus state to pick the correct
        /// color.
        /// </summary>
        bool isFocused;

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorProperty); }
            set { SetValue(BorderErrorProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public float BorderWidth
        {
            get { return (float)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public Color FocusedBorderColor
        {
            get { return (Color)GetValue(FocusedBorderColorProperty); }
            set { SetValue(FocusedBorderColorProperty, value); }
        }

        /// <summary>
        /// A plain property, not a bindable one. It is the color restored on unfocus and when the
        /// entry becomes valid again, and it starts equal to BorderColor's default.
        /// </summary>
        public Color DefaultBorderColor { get; set; } = Color.FromHex("#d8e2e7");

        public RoundedEntry()
        {
            Focused += RoundedEntry_Focused;
            Unfocused += RoundedEntry_Unfocused;
        }

        private void RoundedEntry_Unfocused(object sender, FocusEventArgs e)
        {
            isFocused = false;
            // While invalid, the error color is kept across focus changes.
            if (IsValid)
                BorderColor = DefaultBorderColor;
        }

        private void RoundedEntry_Focused(object sender, FocusEventArgs e)
        {
            isFocused = true;
            if (IsValid)
                BorderColor = FocusedBorderColor;
        }

        static void validChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var entry = (RoundedEntry)bindable;

            // True restores the focus-based color. False or null shows BorderErrorColor.
            if (newValue != null && (bool)newValue == true)
            {
                if (entry.isFocused)
                    entry.BorderColor = entry.FocusedBorderColor;
                else
                    entry.BorderColor = entry.DefaultBorderColor;
            }
            else
            {
                entry.BorderColor = entry.BorderErrorColor;
            }
        }
    }
}
