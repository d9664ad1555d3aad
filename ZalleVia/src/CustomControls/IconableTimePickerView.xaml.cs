/*
 * Wraps a time picker in a ContentView and exposes its styling, labels and validation state as
 * bindable properties. The control is its own binding context, so its XAML binds straight to these
 * properties. BorderColor is the shared output of three inputs: focus from the picker's Focused
 * and Unfocused events, IsValid, and IsDisabled. Each of the handlers for these recomputes the
 * border from those inputs. Assigning ValidatableObject binds SelectedTime, IsValid and
 * ErrorMessage to that object, so its validation results flow into the IsValid callback, which
 * also animates the error label. IsReadOnly only switches visual states.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconableTimePickerView : ContentView
    {
        /// <summary>
        /// Written only by the picker's focus handlers. It is read when IsValid or IsDisabled
        /// changes, to choose between the focused and the default border color.
        /// </summary>
        private bool isFocused;

        /// <summary>
        /// Bottom edge in the parent's coordinates: for example, Y 40 and Height 56 give 96.
        /// </summary>
        public double BottomY => Y + Height;
        public IconableTimePickerView()
        {
            InitializeComponent();

            // Bindings in the control's own XAML resolve against this instance's properties rather
            // than any inherited context, so callers set values on the control itself.
            BindingContext = this;
            // The subscriptions come after InitializeComponent because myPicker is only assigned
            // once the XAML has loaded.
            myPicker.Focused += TransparentEntry_Focused;
            myPicker.Unfocused += TransparentEntry_Unfocused;
        }

        #region Üst Ayarlar

        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(IconableTimePickerView), default(bool), BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            IconableTimePickerView control = (IconableTimePickerView)bindable;
            // Only a boxed true selects "ReadOnly". False or any non-bool value falls back to
            // "Normal". This changes the visual state only, not IsEnabled.
            if (newValue is bool && (bool)newValue) VisualStateManager.GoToState(control, "ReadOnly");
            else VisualStateManager.GoToState(control, "Normal");
        });

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }


        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(nameof(ValidatableObject), typeof(object), typeof(IconableTimePickerView), propertyChanged: ValidatablePropertyChanged);

        private static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableTimePickerView myLabel = bindable as IconableTimePickerView;
            // A null value is ignored, so nothing is bound or unbound in that case.
            if (myLabel != null && newValue != null)
            {
                // TwoWay, so choosing a time in the picker writes back to the object's Value, and
                // a change to Value updates the picker.
                myLabel.SetBinding(SelectedTimeProperty, new Binding("Value", BindingMode.TwoWay, source: newValue));
                // These two bindings use the properties' default OneWay mode, so the control only
                // reads them. IsValid changes then reach errorChanged.
                myLabel.SetBinding(IsValidProperty, new Binding("IsValid", source: newValue));
                myLabel.SetBinding(ErrorMessageProperty, new Binding("ErrorMessage", source: newValue));
            }
        }

        public object ValidatableObject
        {
            get => GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }



        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor),
          typeof(Color), typeof(IconableTimePickerView), Color.White);

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }


        /// <summary>
        /// Nullable with a null default, so "no time chosen" can be represented.
        /// </summary>
        public static readonly BindableProperty SelectedTimeProperty = BindableProperty.Create(
            propertyName: "SelectedTime",
            returnType: typeof(TimeSpan?),
            declaringType: typeof(IconableTimePickerView),
            defaultValue: null);

        public TimeSpan? SelectedTime
        {
            set { SetValue(SelectedTimeProperty, value); }
            get { return (TimeSpan?)GetValue(SelectedTimeProperty); }
        }

        /// <summary>
        /// Normally set by the focus, validity and disabled handlers from the three colors below,
        /// so a value assigned directly is replaced at the next such change.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor),
            typeof(Color), typeof(IconableTimePickerView), Color.Default);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty DefaultBorderColorProperty = BindableProperty.Create(nameof(DefaultBorderColor),
            typeof(Color), typeof(IconableTimePickerView), Color.Default);

        public Color DefaultBorderColor
        {
            get { return (Color)GetValue(DefaultBorderColorProperty); }
            set { SetValue(DefaultBorderColorProperty, value); }
        }
        public static readonly BindableProperty FocusedBorderColorProperty = BindableProperty.Create(nameof(FocusedBorderColor),
            typeof(Color), typeof(IconableTimePickerView), Color.Default);

        public Color FocusedBorderColor
        {
            get { return (Color)GetValue(FocusedBorderColorProperty); }
            set { SetValue(FocusedBorderColorProperty, value); }
        }


        public static readonly BindableProperty BorderErrorColorProperty = BindableProperty.Create(nameof(BorderErrorColor),
            typeof(Color), typeof(IconableTimePickerView), Color.Default);

        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorColorProperty); }
            set { SetValue(BorderErrorColorProperty, value); }
        }

        public static readonly BindableProperty ShowDropDownIconProperty = BindableProperty.Create(nameof(ShowDropDownIcon),
           typeof(bool), typeof(IconableTimePickerView), false);

        public bool ShowDropDownIcon
        {
            set { SetValue(ShowDropDownIconProperty, value); }
            get { return (bool)GetValue(ShowDropDownIconProperty); }
        }

        public static readonly BindableProperty ShowIconProperty = BindableProperty.Create(nameof(ShowIcon),
           typeof(bool), typeof(IconableTimePickerView), false);

        public bool ShowIcon
        {
            set { SetValue(ShowIconProperty, value); }
            get { return (bool)GetValue(ShowIconProperty); }
        }

        public static readonly BindableProperty SvgNameProperty = BindableProperty.Create(nameof(SvgName),
           typeof(string), typeof(IconableTimePickerView), string.Empty);

        public string SvgName
        {
            set { SetValue(SvgNameProperty, value); }
            get { return (string)GetValue(SvgNameProperty); }
        }

        public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired),
          typeof(bool), typeof(IconableTimePickerView), false);

        public bool IsRequired
        {
            set { SetValue(IsRequiredProperty, value); }
            get { return (bool)GetValue(IsRequiredProperty); }
        }

        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText),
         typeof(string), typeof(IconableTimePickerView), string.Empty);

        public string TitleText
        {
            set { SetValue(TitleTextProperty, value); }
            get { return (string)GetValue(TitleTextProperty); }
        }

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText),
            typeof(string), typeof(IconableTimePickerView), string.Empty);

        public string LabelText
        {
            set { SetValue(LabelTextProperty, value); }
            get { return (string)GetValue(LabelTextProperty); }
        }


        /// <summary>
        /// Defaults to true, unlike the other flags, which default to false.
        /// </summary>
        public static readonly BindableProperty ShowLabelTextProperty = BindableProperty.Create(nameof(ShowLabelText),
           typeof(bool), typeof(IconableTimePickerView), true);

        public bool ShowLabelText
        {
            set { SetValue(ShowLabelTextProperty, value); }
            get { return (bool)GetValue(ShowLabelTextProperty); }
        }

        public static readonly BindableProperty IsErrorVisibleProperty = BindableProperty.Create(nameof(IsErrorVisible),
            typeof(bool), typeof(IconableTimePickerView), true);

        public bool IsErrorVisible
        {
            set { SetValue(IsErrorVisibleProperty, value); }
            get { return (bool)GetValue(IsErrorVisibleProperty); }
        }

        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(
           propertyName: "ErrorMessage",
           returnType: typeof(string),
           declaringType: typeof(IconableTimePickerView),
           defaultValue: " ");

        public string ErrorMessage
        {
            set { SetValue(ErrorMessageProperty, value); }
            get { return (string)GetValue(ErrorMessageProperty); }
        }

        /// <summary>
        /// The change callback does not run for the default value, so the error label keeps its
        /// XAML-defined initial look until IsValid first changes.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(
           propertyName: "IsValid",
           returnType: typeof(bool),
           declaringType: typeof(IconableTimePickerView),
           defaultValue: true, propertyChanged: errorChanged);

        public bool IsValid
        {
            set { SetValue(IsValidProperty, value); }
            get { return (bool)GetValue(IsValidProperty); }
        }

        /// <summary>
        /// Valid hides the error label and picks the focused or default border from the current
        /// focus. Any other value, including null, shows the label and uses BorderErrorColor.
        /// </summary>
        private static void errorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (IconableTimePickerView)bindable;
            if (newValue != null && (bool)newValue)
            {
                control.HideErrorLabel(control.errorLabel);
                // When validity returns while the picker still has focus, the border goes back to
                // the focus color rather than the default.
                if (control.isFocused) control.BorderColor = control.FocusedBorderColor;
                else control.BorderColor = control.DefaultBorderColor;
            }
            else
            {
                control.ShowErrorLabel(control.errorLabel);
                control.BorderColor = control.BorderErrorColor;
            }
        }

        public static readonly BindableProperty IsDisabledProperty =
          BindableProperty.Create("IsDisabled", typeof(bool), typeof(IconableTimePickerView), false, propertyChanged: DisableChanged);

        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }

        /// <summary>
        /// Fades to full opacity while sliding back to offset 0, both over 200 ms at the same time.
        /// The caller does not wait for the animation to finish.
        /// </summary>
        private async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(control.FadeTo(1, 200),
               control.TranslateTo(0, 0, 200, Easing.SinOut));
        }
        /// <summary>
        /// Mirror of ShowErrorLabel: fades to transparent while moving 30 units up, so a later show
        /// slides the label down into place.
        /// </summary>
        private async void HideErrorLabel(View control)
        {
            await Task.WhenAll(control.FadeTo(0, 200),
            control.TranslateTo(0, -30, 200, Easing.SinIn));
        }

        #endregion






        private void TransparentEntry_Unfocused(object sender, FocusEventArgs e)
        {
            isFocused = false;
            // While invalid, focus changes leave the error border in place. Only focus is
            // recorded, and errorChanged uses it once the value becomes valid again.
            if (IsValid) BorderColor = DefaultBorderColor;
        }

        private void TransparentEntry_Focused(object sender, FocusEventArgs e)
        {
            isFocused = true;
            // Same rule as on unfocus: the error color takes precedence over the focus color.
            if (IsValid) BorderColor = FocusedBorderColor;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Tapping the surrounding area moves focus to the picker, which raises Focused and so
            // updates the border.
            myPicker.Focus();
        }

        private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableTimePickerView control = (IconableTimePickerView)bindable;
            // A null or false value takes the enable branch.
            if (newValue != null && (bool)newValue)
            {
                control.IsEnabled = false;
                control.BorderColor = control.DefaultBorderColor;
                // When disabled, both the border and the rectangle's fill use DefaultBorderColor,
                // giving a uniform greyed-out look.
                control.rectangle.FillColor = control.DefaultBorderColor;
            }
            else
            {
                // Re-enabling restores a white fill rather than FillColor.
                control.rectangle.FillColor = Color.White;
                control.IsEnabled = true;
                // Same precedence as the other handlers: error, then focus, then default. This
                // keeps the border correct after validity or focus changed while the control was
                // disabled.
                if (!control.IsValid) control.BorderColor = control.BorderErrorColor;
                else if (control.isFocused) control.BorderColor = control.FocusedBorderColor;
                else control.BorderColor = control.DefaultBorderColor;
            }
        }
    }
}
