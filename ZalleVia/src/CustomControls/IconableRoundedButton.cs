/*
 * Builds a centered row of an SVG icon and a label inside a filled RoundedRectangle. Each child is
 * bound to the button's own bindable properties, so setting Text, TextColor, SvgName, SvgColor or
 * ShowIcon updates the inner views directly. IsDisabled is the only property with a change
 * handler, and it drives IsEnabled and Opacity.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// A filled RoundedRectangle holding an optional SVG icon and a text; a release runs
    /// ButtonCommand with CommandParameter. IsDisabled dims it and stops taps.
    /// </summary>
    public class IconableRoundedButton : RoundedRectangle
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(IconableRoundedButton), string.Empty);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(IconableRoundedButton), Color.Black);

        public static readonly BindableProperty ShowIconProperty =
            BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(IconableRoundedButton), true);

        public static readonly BindableProperty SvgNameProperty =
            BindableProperty.Create(nameof(SvgName), typeof(string), typeof(IconableRoundedButton), string.Empty);

        public static readonly BindableProperty SvgColorProperty =
            BindableProperty.Create(nameof(SvgColor), typeof(Color), typeof(IconableRoundedButton), Color.Black);

        /// <summary>
        /// Disabling sets IsEnabled to false and Opacity to 0.5; enabling again restores Opacity to
        /// 1.
        /// </summary>
        public static readonly BindableProperty IsDisabledProperty =
            BindableProperty.Create(nameof(IsDisabled), typeof(bool), typeof(IconableRoundedButton), false,
                propertyChanged: (b, o, n) =>
                {
                    var button = (IconableRoundedButton)b;
                    button.IsEnabled = !(bool)n;
                    button.Opacity = (bool)n ? 0.5 : 1;
                });

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public string SvgName
        {
            get => (string)GetValue(SvgNameProperty);
            set => SetValue(SvgNameProperty, value);
        }

        public Color SvgColor
        {
            get => (Color)GetValue(SvgColorProperty);
            set => SetValue(SvgColorProperty, value);
        }

        public bool IsDisabled
        {
            get => (bool)GetValue(IsDisabledProperty);
            set => SetValue(IsDisabledProperty, value);
        }

        public IconableRoundedButton()
        {
            FillRectangle = true;

            // The icon is fixed at 15 by 15 whatever the button's size.
            var icon = new SvgView { SvgHeight = 15, SvgWidth = 15, VerticalOptions = LayoutOptions.Center };
            // Each binding names this button as its source, so it ignores BindingContext.
            // TargetNullValue hands SvgView an empty string when SvgName is null.
            icon.SetBinding(SvgView.ImageProperty, new Binding(nameof(SvgName), source: this) { TargetNullValue = string.Empty });
            icon.SetBinding(SvgView.ImageColorProperty, new Binding(nameof(SvgColor), source: this));
            // Hiding the icon leaves the label alone in the row, still centered because the row
            // itself is centered.
            icon.SetBinding(IsVisibleProperty, new Binding(nameof(ShowIcon), source: this));

            var label = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));

            // InputTransparent makes the row and its children take no touches, so they pass to the
            // button beneath. The 15-unit side padding keeps the icon and text off the rounded
            // edges.
            InnerContent = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0),
                InputTransparent = true,
                Children = { icon, label }
            };
        }
    }
}
