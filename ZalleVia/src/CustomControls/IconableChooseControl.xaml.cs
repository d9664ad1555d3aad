/*
 * A Xamarin.Forms view whose state is held in bindable properties, drawn with a bordered rectangle
 * and an error label. The constructor makes the control its own binding context, so its XAML reads
 * these properties directly. Three property-changed callbacks keep the visuals in step. IsReadOnly
 * switches the visual state, IsDisabled repaints the border and fill and toggles IsEnabled, and
 * IsValid animates the error label and recolours the border. Assigning ValidatableObject binds
 * IsValid and ErrorMessage to that object, so its validation result reaches the border and the
 * label with no further calls.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconableChooseControl : ContentView
    {
        public static readonly BindableProperty ShowDropDownIconProperty = BindableProperty.Create("ShowDropDownIcon", typeof(bool), typeof(IconableChooseControl), false);

        /// <summary>
        /// Only picks a visual state; GoToState has a visible effect only if states named ReadOnly
        /// and Normal exist in the control's visual state groups.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create("IsReadOnly", typeof(bool), typeof(IconableChooseControl), false, propertyChanged: ReadOnlyChanged);
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create("FillColor", typeof(Color), typeof(IconableChooseControl), Color.White);
        /// <summary>
        /// Drives IsEnabled through DisableChanged; setting IsEnabled directly skips the border and
        /// fill colour changes made there.
        /// </summary>
        public static readonly BindableProperty IsDisabledProperty = BindableProperty.Create("IsDisabled", typeof(bool), typeof(IconableChooseControl), false, propertyChanged: DisableChanged);
        public static readonly BindableProperty TabbedCommandProperty = BindableProperty.Create("TabbedCommand", typeof(ICommand), typeof(IconableChooseControl), null);
        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create("ValidatableObject", typeof(object), typeof(IconableChooseControl), null, propertyChanged: ValidatablePropertyChanged);
        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create("ErrorMessage", typeof(string), typeof(IconableChooseControl), string.Empty);
        /// <summary>
        /// Defaults to true, and Xamarin does not call propertyChanged for the default value, so
        /// the error label is not animated when the control is created.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(IconableChooseControl), true, propertyChanged: errorChanged);
        public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create("IsRequired", typeof(bool), typeof(IconableChooseControl), false);
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create("LabelText", typeof(string), typeof(IconableChooseControl), string.Empty);
        public static readonly BindableProperty ShowLabelProperty = BindableProperty.Create("ShowLabel", typeof(bool), typeof(IconableChooseControl), true);
        /// <summary>
        /// Two-way by default, so a binding on Text writes edits back to its source unless that
        /// binding names another mode.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(IconableChooseControl), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// The colour actually shown. The IsDisabled and IsValid callbacks overwrite it with
        /// DefaultBorderColor or BorderErrorColor, so a value set directly lasts only until the
        /// next such change.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(IconableChooseControl), Color.Default);
        public static readonly BindableProperty DefaultBorderColorProperty = BindableProperty.Create("DefaultBorderColor", typeof(Color), typeof(IconableChooseControl), Color.Default);
        public static readonly BindableProperty FocusedBorderColorProperty = BindableProperty.Create("FocusedBorderColor", typeof(Color), typeof(IconableChooseControl), Color.Default);
        public static readonly BindableProperty BorderErrorColorProperty = BindableProperty.Create("BorderErrorColor", typeof(Color), typeof(IconableChooseControl), Color.Default);

        public bool ShowDropDownIcon
        {
            get => (bool)GetValue(ShowDropDownIconProperty);
            set => SetValue(ShowDropDownIconProperty, value);
        }
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }
        public bool IsDisabled
        {
            get => (bool)GetValue(IsDisabledProperty);
            set => SetValue(IsDisabledProperty, value);
        }
        public ICommand TabbedCommand
        {
            get => (ICommand)GetValue(TabbedCommandProperty);
            set => SetValue(TabbedCommandProperty, value);
        }
        public object ValidatableObject
        {
            get => GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }
        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }
        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }
        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }
        public bool ShowLabel
        {
            get => (bool)GetValue(ShowLabelProperty);
            set => SetValue(ShowLabelProperty, value);
        }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IconableChooseControl()
        {
            InitializeComponent();
            // Bindings placed on this control's own properties without an explicit Source also
            // resolve against the control, not against the page's context.
            BindingContext = this;
        }

        static void ReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableChooseControl control = (IconableChooseControl)bindable;
            // A null or non-bool value counts as false and returns the control to Normal.
            if (((newValue is bool) && ((bool)newValue) == true))
            {
                VisualStateManager.GoToState(control, "ReadOnly");
            }
            else
            {
                VisualStateManager.GoToState(control, "Normal");
            }
        }

        static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableChooseControl control = (IconableChooseControl)bindable;
            // Null is treated as not disabled.
            if (!(newValue is null) && (bool)newValue == true)
            {
                control.IsEnabled = false;
                // Border and fill both take DefaultBorderColor, so the rectangle shows as one
                // solid block of that colour and FillColor is not read.
                control.BorderColor = control.DefaultBorderColor;
                control.rectangle.FillColor = control.DefaultBorderColor;
            }
            else
            {
                // Re-enabling always sets the fill to white, whatever FillColor holds, and the
                // border from IsValid.
                control.rectangle.FillColor = Color.White;
                control.IsEnabled = true;
                // Example: re-enabling while IsValid is false restores BorderErrorColor, so the
                // error outline survives the disable and enable cycle.
                control.BorderColor = control.IsValid ? control.DefaultBorderColor : control.BorderErrorColor;
            }
        }

        static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableChooseControl control = (IconableChooseControl)bindable;
            // When ValidatableObject is set to null nothing is rebound, so IsValid and
            // ErrorMessage keep following the previous object.
            if (!(control is null) && !(newValue is null))
            {
                // The paths are looked up by name on the new object. Default mode takes each
                // target property's default, OneWay here. A new SetBinding replaces the earlier
                // binding on the same property, so switching objects moves the link.
                control.SetBinding(IsValidProperty, new Binding("IsValid", source: newValue, mode: BindingMode.Default));
                control.SetBinding(ErrorMessageProperty, new Binding("ErrorMessage", source: newValue, mode: BindingMode.Default));
            }
        }

        static void errorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableChooseControl control = (IconableChooseControl)bindable;
            // Example: the bound object reports IsValid false, so the label fades to opacity 1 and
            // slides from -30 to 0 over 200 ms, and the border turns BorderErrorColor. Null is
            // handled like false.
            if (!(newValue is null) && (bool)newValue == true)
            {
                control.HideErrorLabel(control.errorLabel);
                // IsDisabled is not checked here, so a validity change while disabled replaces the
                // disabled border colour.
                control.BorderColor = control.DefaultBorderColor;
            }
            else
            {
                control.ShowErrorLabel(control.errorLabel);
                control.BorderColor = control.BorderErrorColor;
            }
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Color DefaultBorderColor
        {
            get => (Color)GetValue(DefaultBorderColorProperty);
            set => SetValue(DefaultBorderColorProperty, value);
        }

        public Color FocusedBorderColor
        {
            get => (Color)GetValue(FocusedBorderColorProperty);
            set => SetValue(FocusedBorderColorProperty, value);
        }

        public Color BorderErrorColor
        {
            get => (Color)GetValue(BorderErrorColorProperty);
            set => SetValue(BorderErrorColorProperty, value);
        }

        /// <summary>
        /// async void, so the property callbacks start the animation and return at once. Fading to
        /// 1 and sliding back to 0 undo the offset and opacity that HideErrorLabel applies.
        /// </summary>
        async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(1, 200),
                control.TranslateTo(0, 0, 200, Easing.SinOut)
            );
        }

        /// <summary>
        /// Raises the label 30 units while fading it out, over the same 200 ms that ShowErrorLabel
        /// uses to reverse it.
        /// </summary>
        async void HideErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(0, 200),
                control.TranslateTo(0, -30, 200, Easing.SinIn)
            );
        }
    }
}
