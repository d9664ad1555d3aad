/*
 * A Xamarin.Forms view that wraps an editor named transparentEntry with a border rectangle, an
 * animated error label and an optional suggestion box. It exposes its settings as bindable
 * properties. Because BindingContext is the view itself, the XAML binds straight to them. Changes
 * to IsValid, IsDisabled, ValidatableObject and IsSuggestionAvailable run static callbacks that
 * recolor the border, animate the error label, rebind properties or subscribe to text changes. The
 * editor's focus events keep the isFocused flag and the border color in step. When suggestions are
 * on, they also slide the parent view up by this view's height and show the suggestion box.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditorView : ContentView
    {
        public static readonly BindableProperty IsRequiredProperty =
    BindableProperty.Create("IsRequired", typeof(bool), typeof(EditorView), false);

        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }

        /// <summary>
        /// Defaults to 500.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty =
    BindableProperty.Create("MaxLength", typeof(int), typeof(EditorView), 500);

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public static readonly BindableProperty LabelTextProperty =
    BindableProperty.Create("LabelText", typeof(string), typeof(EditorView), string.Empty);

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public static readonly BindableProperty ShowLabelProperty =
    BindableProperty.Create("ShowLabel", typeof(bool), typeof(EditorView), true);

        public bool ShowLabel
        {
            get { return (bool)GetValue(ShowLabelProperty); }
            set { SetValue(ShowLabelProperty, value); }
        }

        /// <summary>
        /// Defaults to a single space, not an empty string.
        /// </summary>
        public static readonly BindableProperty ErrorMessageProperty =
    BindableProperty.Create("ErrorMessage", typeof(string), typeof(EditorView), " ");

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        /// <summary>
        /// TwoWay by default, so a binding made without a mode, such as the one to a validatable
        /// object's Value, carries typed text back to its source.
        /// </summary>
        public static readonly BindableProperty TextProperty =
    BindableProperty.Create("Text", typeof(string), typeof(EditorView), "", BindingMode.TwoWay);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Defaults to true. Every change runs errorChanged, which drives both the error label and
        /// the border color.
        /// </summary>
        public static readonly BindableProperty IsValidProperty =
 BindableProperty.Create("IsValid", typeof(bool), typeof(EditorView), true, propertyChanged: errorChanged);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        /// <summary>
        /// Only a switch to true is acted on, by subscribing to TextChanged. The focus handlers
        /// read the current value each time they run.
        /// </summary>
        public static readonly BindableProperty IsSuggestionAvailableProperty =
BindableProperty.Create("IsSuggestionAvailable", typeof(bool), typeof(EditorView), false, propertyChanged: SuggestionPropertyChanged);

        public bool IsSuggestionAvailable
        {
            get { return (bool)GetValue(IsSuggestionAvailableProperty); }
            set { SetValue(IsSuggestionAvailableProperty, value); }
        }

        /// <summary>
        /// Typed as object and bound by property name, so the object set here must expose Value,
        /// IsValid and ErrorMessage for the bindings made in ValidatablePropertyChanged to resolve.
        /// </summary>
        public static readonly BindableProperty ValidatableObjectProperty =
        BindableProperty.Create("ValidatableObject", typeof(object), typeof(EditorView), null, propertyChanged: ValidatablePropertyChanged);

        public object ValidatableObject
        {
            get { return GetValue(ValidatableObjectProperty); }
            set { SetValue(ValidatableObjectProperty, value); }
        }

        public static readonly BindableProperty KeyboardProperty =
    BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(EditorView), null);

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }

        public static readonly BindableProperty FillColorProperty =
    BindableProperty.Create("FillColor", typeof(Color), typeof(EditorView), Color.White);

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        /// <summary>
        /// Its callback toggles IsEnabled and also sets the border and rectangle colors.
        /// </summary>
        public static readonly BindableProperty IsDisabledProperty =
BindableProperty.Create("IsDisabled", typeof(bool), typeof(EditorView), false, propertyChanged: DisableChanged);

        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }

        /// <summary>
        /// TransparentEntry_TextChanged casts this to IEnumerable&lt;NameValueDto&gt;, so the items
        /// are expected to be of that type.
        /// </summary>
        public static readonly BindableProperty SuggestionBoxItemsSourceProperty =
        BindableProperty.Create("SuggestionBoxItemsSource", typeof(IEnumerable), typeof(EditorView), null, BindingMode.TwoWay);

        public IEnumerable SuggestionBoxItemsSource
        {
            get { return (IEnumerable)GetValue(SuggestionBoxItemsSourceProperty); }
            set { SetValue(SuggestionBoxItemsSourceProperty, value); }
        }

        /// <summary>
        /// BorderColor holds the color currently shown. The three properties below hold the
        /// default, focused and error colors that are copied into it.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create("BorderColor", typeof(Color), typeof(EditorView), Color.Default);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty DefaultBorderColorProperty =
        BindableProperty.Create("DefaultBorderColor", typeof(Color), typeof(EditorView), Color.Default);

        public Color DefaultBorderColor
        {
            get { return (Color)GetValue(DefaultBorderColorProperty); }
            set { SetValue(DefaultBorderColorProperty, value); }
        }

        public static readonly BindableProperty FocusedBorderColorProperty =
        BindableProperty.Create("FocusedBorderColor", typeof(Color), typeof(EditorView), Color.Default);

        public Color FocusedBorderColor
        {
            get { return (Color)GetValue(FocusedBorderColorProperty); }
            set { SetValue(FocusedBorderColorProperty, value); }
        }

        public static readonly BindableProperty BorderErrorColorProperty =
        BindableProperty.Create("BorderErrorColor", typeof(Color), typeof(EditorView), Color.Default);

        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorColorProperty); }
            set { SetValue(BorderErrorColorProperty, value); }
        }

        /// <summary>
        /// Set by the focus handlers and read by errorChanged to choose between the focused and
        /// default colors when the value becomes valid again.
        /// </summary>
        bool isFocused = false;

        public EditorView()
        {
            // Items that are not NameValueDto are ignored. For a chosen item, the editor is
            // focused and its Value is appended, so text "abc" plus Value "x" gives "abcx".
            SuggestionBoxCommand = new CustomCommand(e =>
            {
                var item = e as NameValueDto;
                if (item != null)
                {
                    transparentEntry.Focus();
                    transparentEntry.Text += item.Value;
                }
            });

            InitializeComponent();
            // On iOS the editor gets a fixed height of 100. Elsewhere it is placed in a ScrollView
            // with hidden scroll bars, added to the end of the editor's StackLayout parent, and
            // left to grow with its text.
            if (Device.RuntimePlatform == "iOS")
            {
                transparentEntry.HeightRequest = 100;
            }
            else
            {
                if (transparentEntry.Parent is StackLayout parent)
                {
                    var scrollView = new ScrollView()
                    {
                        VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                        HorizontalScrollBarVisibility = ScrollBarVisibility.Never

                    };
                    scrollView.Content = transparentEntry;
                    parent.Children.Add(scrollView);
                }
                transparentEntry.AutoSize = EditorAutoSizeOption.TextChanges;

            }
            // Makes XAML bindings resolve against this view's own properties.
            BindingContext = this;
            transparentEntry.Focused += TransparentEntry_Focused;
            transparentEntry.Unfocused += TransparentEntry_Unfocused;
            // A tap focuses the editor only while it is enabled.
            TappedCommand = new CustomCommand(() =>
            {
                if (transparentEntry.IsEnabled)
                {
                    transparentEntry.Focus();
                }
            });
        }

        /// <summary>
        /// A new value of true hides the error label and restores the focused or default color,
        /// depending on isFocused. False or null goes to the else branch, showing the label and
        /// using BorderErrorColor.
        /// </summary>
        private static void errorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var obj = (EditorView)bindable;
            if ((bool?)newValue == true)
            {
                obj.HideErrorLabel(obj.errorLabel);
                if (obj.isFocused)
                {
                    obj.BorderColor = obj.FocusedBorderColor;
                }
                else
                {
                    obj.BorderColor = obj.DefaultBorderColor;
                }
            }
            else
            {
                obj.ShowErrorLabel(obj.errorLabel);
                obj.BorderColor = obj.BorderErrorColor;
            }
        }

        /// <summary>
        /// A null object leaves any earlier bindings in place. A non-null one replaces the Text,
        /// IsValid and ErrorMessage bindings, so setting IsValid on the object triggers
        /// errorChanged here.
        /// </summary>
        private static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var obj = (EditorView)bindable;
            if (obj != null && newValue != null)
            {
                obj.SetBinding(TextProperty, new Binding("Value", source: newValue));
                obj.SetBinding(IsValidProperty, new Binding("IsValid", source: newValue));
                obj.SetBinding(ErrorMessageProperty, new Binding("ErrorMessage", source: newValue));
            }
        }

        /// <summary>
        /// The subscription is added each time the value changes to true.
        /// </summary>
        private static void SuggestionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var obj = (EditorView)bindable;
            if (obj != null && (bool)newValue)
            {
                obj.transparentEntry.TextChanged += obj.TransparentEntry_TextChanged;
            }
        }
        /// <summary>
        /// Disabling hides the error label and paints both the border and the rectangle fill with
        /// DefaultBorderColor. Re-enabling restores a white fill and picks the border from IsValid,
        /// using the default rather than the focused color even if the editor has focus.
        /// </summary>
        private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var obj = (EditorView)bindable;
            if ((bool?)newValue == true)
            {
                obj.IsEnabled = false;
                obj.HideErrorLabel(obj.errorLabel);
                obj.BorderColor = obj.DefaultBorderColor;
                obj.rectangle.FillColor = obj.DefaultBorderColor;
            }
            else
            {
                obj.rectangle.FillColor = Color.White;
                obj.IsEnabled = true;
                obj.BorderColor = obj.IsValid ? obj.DefaultBorderColor : obj.BorderErrorColor;
            }
        }

        public ICommand TappedCommand { get; set; }

        public ICommand SuggestionBoxCommand { get; set; }

        /// <summary>
        /// The border falls back to the default color only while valid, so an error color stays
        /// after focus leaves. The slide back to 0 over 250 ms is not awaited.
        /// </summary>
        private void TransparentEntry_Unfocused(object sender, FocusEventArgs e)
        {
            isFocused = false;
            if (IsValid)
            {
                BorderColor = DefaultBorderColor;
            }
            if (IsSuggestionAvailable)
            {
                suggestionBox.IsVisible = false;
                (Parent as View).TranslateTo(0, 0, 250);
            }
        }

        /// <summary>
        /// The parent slides up by this view's height over 250 ms, and the suggestion box appears
        /// only after that animation finishes. An invalid field keeps its error color on focus.
        /// </summary>
        private async void TransparentEntry_Focused(object sender, FocusEventArgs e)
        {
            isFocused = true;
            if (IsValid)
            {
                BorderColor = FocusedBorderColor;
            }
            if (IsSuggestionAvailable)
            {
                await (Parent as View).TranslateTo(0, -Height, 250);
                suggestionBox.IsVisible = true;
            }
        }

        /// <summary>
        /// Every item is recomputed on each text change using a plain substring test. For example,
        /// text "red apple" marks Value "apple" selected and Value "pear" unselected.
        /// </summary>
        private void TransparentEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            foreach (var item in (SuggestionBoxItemsSource as IEnumerable<NameValueDto>))
            {
                if (e.NewTextValue.Contains(item.Value))
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Fades to full opacity and slides back to its resting offset at the same time, over 200
        /// ms. Being async void, callers continue without waiting.
        /// </summary>
        private async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(
                        control.FadeTo(1, 200),
                        control.TranslateTo(0, 0, 200, Easing.SinOut));
        }

        /// <summary>
        /// Fades out while moving 30 units up over 200 ms, the reverse of ShowErrorLabel's
        /// position.
        /// </summary>
        private async void HideErrorLabel(View control)
        {
            await Task.WhenAll(
                        control.FadeTo(0, 200),
                        control.TranslateTo(0, -30, 200, Easing.SinIn));

        }
    }
}
