/*
 * A header built in code whose label binds to the view's own Title, so setting or binding Title on
 * the header updates the text.
 */
using Xamarin.Forms;

namespace ZalleVia.Templates
{
    /// <summary>
    /// A section or group header: a grey band with Title in bold.
    /// </summary>
    public class HeaderItemView : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(HeaderItemView), string.Empty);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public HeaderItemView()
        {
            var label = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            // The colour and padding are fixed on the view itself, so every header looks alike and
            // only Title varies.
            BackgroundColor = Color.FromHex("#F2F2F2");
            Padding = new Thickness(20, 10);
            Content = label;
        }
    }
}
