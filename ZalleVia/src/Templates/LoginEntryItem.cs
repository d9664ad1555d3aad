/*
 * Builds the row in code from seven bindable properties of its own, and every child binds back to
 * them with source: this. A page therefore sets Text, PlaceHolder, SvgName, Keyboard, IsPassword
 * and the two visibility flags on the item and never touches the inner Entry. Typed text travels
 * from the entry to Text and on to the page's binding.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;

namespace ZalleVia.Templates
{
    /// <summary>
    /// An input row of the login screens: an optional top line and spacer, then an SVG icon beside
    /// an entry. Text is two-way by default.
    /// </summary>
    public class LoginEntryItem : ContentView
    {
        /// <summary>
        /// The default mode is TwoWay, so a page binding on Text that names no mode still writes
        /// typed text back to its source.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(LoginEntryItem), string.Empty, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceHolderProperty =
            BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(LoginEntryItem), string.Empty);

        public static readonly BindableProperty SvgNameProperty =
            BindableProperty.Create(nameof(SvgName), typeof(string), typeof(LoginEntryItem), string.Empty);

        public static readonly BindableProperty KeyboardProperty =
            BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(LoginEntryItem), Keyboard.Default);

        /// <summary>
        /// False by default, so characters stay visible unless a page sets IsPassword.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty =
            BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(LoginEntryItem), false);

        /// <summary>
        /// Both spacer flags default to true, so the gap and the line show unless a page turns them
        /// off.
        /// </summary>
        public static readonly BindableProperty ShowTopLineProperty =
            BindableProperty.Create(nameof(ShowTopLine), typeof(bool), typeof(LoginEntryItem), true);

        public static readonly BindableProperty ShowTopBoxViewProperty =
            BindableProperty.Create(nameof(ShowTopBoxView), typeof(bool), typeof(LoginEntryItem), true);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string PlaceHolder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }

        public string SvgName
        {
            get => (string)GetValue(SvgNameProperty);
            set => SetValue(SvgNameProperty, value);
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        public bool ShowTopLine
        {
            get => (bool)GetValue(ShowTopLineProperty);
            set => SetValue(ShowTopLineProperty, value);
        }

        public bool ShowTopBoxView
        {
            get => (bool)GetValue(ShowTopBoxViewProperty);
            set => SetValue(ShowTopBoxViewProperty, value);
        }

        public LoginEntryItem()
        {
            // A transparent 20-high box only adds space. Hiding it removes the gap, since an
            // invisible child takes no room in a StackLayout.
            var topBox = new BoxView { HeightRequest = 20, Color = Color.Transparent };
            topBox.SetBinding(IsVisibleProperty, new Binding(nameof(ShowTopBoxView), source: this));

            // A 1-high light grey line separates this row from whatever sits above it.
            var topLine = new BoxView { HeightRequest = 1, Color = Color.LightGray };
            topLine.SetBinding(IsVisibleProperty, new Binding(nameof(ShowTopLine), source: this));

            var icon = new SvgView { SvgHeight = 20, SvgWidth = 20, VerticalOptions = LayoutOptions.Center };
            // TargetNullValue hands the SvgView an empty string instead of null when SvgName is
            // set to null.
            icon.SetBinding(SvgView.ImageProperty, new Binding(nameof(SvgName), source: this) { TargetNullValue = string.Empty });

            var entry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };
            // An explicit TwoWay links the entry to the item's Text, and the page's own binding on
            // Text relays the value on. Typed text reaches the view model in two hops: entry to
            // Text, then Text to the source.
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(PlaceHolder), source: this));
            // The keyboard is set through InputView.KeyboardProperty, which Entry inherits.
            entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(Keyboard), source: this));
            entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(IsPassword), source: this));

            // Spacing 0 keeps the gap, line and input row flush. The input row is padded 20 left
            // and right and 5 top and bottom.
            Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    topBox,
                    topLine,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(20, 5), Children = { icon, entry } }
                }
            };
        }
    }
}
