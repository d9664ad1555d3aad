/*
 * A reusable row built in code, with a bold title over a value on the left and an SVG icon in an
 * auto-sized right column. Every child binds to the view's own bindable properties with source:
 * this, so callers set Title, Value, IconSource, Command and CommandParameter on the view itself.
 * Only the icon carries the tap gesture.
 */
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Settings
{
    /// <summary>
    /// A titled value with an icon; tapping the icon runs Command with CommandParameter.
    /// </summary>
    public class InfoTemplate : ContentView
    {
        /// <summary>
        /// The string properties default to an empty string, so an unset row shows blank labels and
        /// an empty icon name.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(InfoTemplate), string.Empty);

        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(string), typeof(InfoTemplate), string.Empty);

        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(nameof(IconSource), typeof(string), typeof(InfoTemplate), string.Empty);

        /// <summary>
        /// Null by default; while it stays null, tapping the icon runs nothing.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(InfoTemplate), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(InfoTemplate), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string IconSource
        {
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public InfoTemplate()
        {
            var title = new Label { FontAttributes = FontAttributes.Bold };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            var value = new Label();
            value.SetBinding(Label.TextProperty, new Binding(nameof(Value), source: this));

            var icon = new SvgView { SvgHeight = 20, SvgWidth = 20, VerticalOptions = LayoutOptions.Center };
            // TargetNullValue hands the SvgView an empty string instead of null when IconSource is
            // set to null.
            icon.SetBinding(SvgView.ImageProperty, new Binding(nameof(IconSource), source: this) { TargetNullValue = string.Empty });
            var tap = new TapGestureRecognizer();
            // The gesture's command and parameter are bound rather than copied, so a later change
            // to either property still reaches the tap.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
            // Only the icon has the recognizer; taps on the title or value run nothing.
            icon.GestureRecognizers.Add(tap);

            // Column 0 (Star) takes the remaining width and column 1 (Auto) shrinks to the icon.
            // The stack lands in column 0 by default, and the icon is placed at column 1, row 0.
            Content = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Auto } },
                Children =
                {
                    new StackLayout { Spacing = 2, Children = { title, value } },
                    { icon, 1, 0 }
                }
            };
        }
    }
}
