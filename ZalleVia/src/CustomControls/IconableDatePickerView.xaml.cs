/*
 * A date picker wrapped in a ContentView with a border, fill rectangle, optional icons, label text
 * and an animated error label, all styled through bindable properties. InitializeComponent builds
 * the named markup elements (myPicker, errorLabel, rectangle), then the view becomes its own
 * binding context and listens to the picker's focus events. The border colour is set from three
 * places: the focus handlers, the IsValid callback and the IsDisabled callback. Each picks among
 * DefaultBorderColor, FocusedBorderColor and BorderErrorColor using the shared isFocused flag and
 * IsValid. Assigning ValidatableObject binds SelectedDate, IsValid and ErrorMessage to that
 * object, so validation results drive the error display.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconableDatePickerView : ContentView
    {
        /// <summary>
        /// Set only by the two focus handlers. errorChanged and DisableChanged read it to choose
        /// between the focused and default border when the value is valid.
        /// </summary>
        private bool isFocused = false;
        /// <summary>
        /// Bottom edge in the parent's coordinates, for example Y 120 and Height 60 gives 180.
        /// </summary>
        public double BottomY => this.Y + this.Height;
        public IconableDatePickerView()
        {
            // Must run before the event hookups below, because it creates myPicker from the
            // markup.
            InitializeComponent();
            // Markup bindings resolve against this view's own properties. Bindings a page places
            // on this view also resolve here unless they name a source.
            BindingContext = this;
            myPicker.Focused += TransparentEntry_Focused;
            myPicker.Unfocused += TransparentEntry_Unfocused;
        }
        /// <summary>
        /// Defaults to false. Its callback only switches visual states and does not touch IsEnabled
        /// or the picker.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
           BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(IconableDatePickerView), false,
                                       BindingMode.OneWay, null, ReadOnlyChanged);

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void ReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableDatePickerView view = (IconableDatePickerView)bindable;
            // Only a true bool selects ReadOnly. Anything else returns to Normal. GoToState has an
            // effect only if the markup defines states with these names.
            if (newValue is bool nv && nv)
            {
                VisualStateManager.GoToState(view, "ReadOnly");
            }
            else
            {
                VisualStateManager.GoToState(view, "Normal");
            }
        }

        /// <summary>
        /// Typed as object, so any source with Value, IsValid and ErrorMessage members can be
        /// attached. The bindings below find those members by name at runtime.
        /// </summary>
        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(nameof(ValidatableObject), typeof(object), typeof(IconableDatePickerView), null, BindingMode.OneWay, null, ValidatablePropertyChanged);

        public object ValidatableObject
        {
            get { return GetValue(ValidatableObjectProperty); }
            set { SetValue(ValidatableObjectProperty, value); }
        }
        private static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableDatePickerView view = bindable as IconableDatePickerView;
            // Setting the property to null skips this block, so bindings made to an earlier object
            // stay in place.
            if (view != null && newValue != null)
            {
                // The generic argument in nameof only supplies the member name "Value". TwoWay
                // writes changes of SelectedDate back to the source's Value.
                view.SetBinding(SelectedDateProperty, new Binding(nameof(Core.Validation.ValidatableProperty<string>.Value), BindingMode.TwoWay, source: newValue));
                // One-way, so each change of the source's IsValid reaches errorChanged and updates
                // the label and border.
                view.SetBinding(IsValidProperty, new Binding(nameof(Core.Validation.ValidatableProperty<string>.IsValid), source: newValue));
                view.SetBinding(ErrorMessageProperty, new Binding(nameof(Core.Validation.ValidatableProperty<string>.ErrorMessage), source: newValue));
            }
        }
        //End ValidatableObject Property

        //Begin FillColor Property
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(IconableDatePickerView), Color.White, BindingMode.OneWay);
        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        //End FillColor Property

        //Begin SelectedDate Property
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(IconableDatePickerView), null, BindingMode.OneWay, null);

        /// <summary>
        /// Nullable and defaulting to null. It has no change callback, so it affects only whatever
        /// the markup binds to it.
        /// </summary>
        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }
        //End SelectedDate Property

        //Begin BorderColor Property
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(IconableDatePickerView), Color.Default, BindingMode.OneWay);
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }

            set { SetValue(BorderColorProperty, value); }
        }


        //Begin DefaultBorderColor Property
        public static readonly BindableProperty DefaultBorderColorProperty = BindableProperty.Create(nameof(DefaultBorderColor), typeof(Color), typeof(IconableDatePickerView), Color.Default, BindingMode.OneWay);

        public Color DefaultBorderColor
        {
            get { return (Color)GetValue(DefaultBorderColorProperty); }

            set { SetValue(DefaultBorderColorProperty, value); }
        }
        //End DefaultBorderColor Property

        //Begin FocusedBorderColor Property
        public static readonly BindableProperty FocusedBorderColorProperty = BindableProperty.Create(nameof(FocusedBorderColor), typeof(Color), typeof(IconableDatePickerView), Color.Default, BindingMode.OneWay);
        public Color FocusedBorderColor
        {
            get { return (Color)GetValue(FocusedBorderColorProperty); }

            set { SetValue(FocusedBorderColorProperty, value); }
        }
        //End FocusedBorderColor Property

        //Begin BorderErrorColor Property
        public static readonly BindableProperty BorderErrorColorProperty = BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(IconableDatePickerView), Color.Default, BindingMode.OneWay);
        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorColorProperty); }

            set { SetValue(BorderErrorColorProperty, value); }
        }
        //End BorderErrorColor Property

        //Begin ShowDropDownIcon Property
        public static readonly BindableProperty ShowDropDownIconProperty = BindableProperty.Create(nameof(ShowDropDownIcon), typeof(bool), typeof(IconableDatePickerView), false, BindingMode.OneWay, null);
        public bool ShowDropDownIcon
        {
            get { return (bool)GetValue(ShowDropDownIconProperty); }
            set { SetValue(ShowDropDownIconProperty, value); }
        }
        //End ShowDropDownIcon Property

        //Begin ShowIcon Property
        public static readonly BindableProperty ShowIconProperty = BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(IconableDatePickerView), false, BindingMode.OneWay, null);

        public bool ShowIcon
        {
            get { return (bool)GetValue(ShowIconProperty); }
            set { SetValue(ShowIconProperty, value); }
        }
        //End ShowIcon Property

        //Begin SvgName Property
        public static readonly BindableProperty SvgNameProperty = BindableProperty.Create(nameof(SvgName), typeof(string), typeof(IconableDatePickerView), string.Empty, BindingMode.OneWay, null);
        public string SvgName
        {
            get { return (string)GetValue(SvgNameProperty); }
            set { SetValue(SvgNameProperty, value); }
        }
        //End SvgName Property
        
        //Begin IsRequired Property
        public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(IconableDatePickerView), false, BindingMode.OneWay);
        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }
        //End IsRequired Property

        //Begin TitleText Property
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(IconableDatePickerView), string.Empty, BindingMode.OneWay);
        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }
        //End TitleText Property
      
        //Begin LabelText Property
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(IconableDatePickerView), string.Empty, BindingMode.OneWay);
        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        //End LabelText Property

        //Begin ShowLabelText Property
        public static readonly BindableProperty ShowLabelTextProperty = BindableProperty.Create(nameof(ShowLabelText), typeof(bool), typeof(IconableDatePickerView), true, BindingMode.OneWay);
        /// <summary>
        /// Defaults to true, unlike the other show flags, which default to false.
        /// </summary>
        public bool ShowLabelText
        {
            get { return (bool)GetValue(ShowLabelTextProperty); }
            set { SetValue(ShowLabelTextProperty, value); }
        }
        //End ShowLabelText Property

        //Begin IsErrorVisible Property
        public static readonly BindableProperty IsErrorVisibleProperty = BindableProperty.Create(nameof(IsErrorVisible), typeof(bool), typeof(IconableDatePickerView), true, BindingMode.OneWay);
        public bool IsErrorVisible
        {
            get { return (bool)GetValue(IsErrorVisibleProperty); }
            set { SetValue(IsErrorVisibleProperty, value); }
        }
        //End IsErrorVisible Property

        //Begin ErrorMessage Property
        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(IconableDatePickerView), " ", BindingMode.OneWay);
        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }

        }
        //End ErrorMessage Property

                //Begin IsDisabled Property
        public static readonly BindableProperty IsDisabledProperty = BindableProperty.Create(nameof(IsDisabled), typeof(bool), typeof(IconableDatePickerView), false, BindingMode.OneWay, null, DisableChanged);
        /// <summary>
        /// Its callback toggles IsEnabled and recolours the border and fill, so bind this property
        /// rather than setting IsEnabled directly.
        /// </summary>
        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }
        //End IsDisabled Property
        //Begin IsValid Property
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(IconableDatePickerView), true, BindingMode.OneWay, null, errorChanged);
        /// <summary>
        /// Defaults to true, and property-changed callbacks fire only when the value changes.
        /// errorChanged therefore first runs when IsValid becomes false, and until then the error
        /// label keeps its look from the markup.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        //End IsValid Property

        private static void errorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Valid hides the label and restores the focused or default border. Invalid shows the
            // label and applies BorderErrorColor. IsDisabled is not checked here, so whichever
            // callback runs last decides the border.
            IconableDatePickerView data = (IconableDatePickerView)bindable;
            if (newValue != null && (bool)newValue)
            {
                data.HideErrorLabel(data.errorLabel);
                if (data.isFocused)
                {
                    data.BorderColor = data.FocusedBorderColor;
                }
                else
                {
                    data.BorderColor = data.DefaultBorderColor;
                }
            }
            else
            {
                data.ShowErrorLabel(data.errorLabel);
                data.BorderColor = data.BorderErrorColor;
            }
        }
        /// <summary>
        /// async void, so callers continue at once without awaiting. Opacity goes to 1 and
        /// translation back to 0, both over 200 ms, and running the two together makes them finish
        /// at the same moment.
        /// </summary>
        private async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(1, 200),
                control.TranslateTo(0, 0, 200, Easing.SinOut)
            );
        }
        /// <summary>
        /// The reverse of ShowErrorLabel: fades to 0 while sliding 30 units up with SinIn easing.
        /// The translation it leaves is what ShowErrorLabel returns to 0.
        /// </summary>
        private async void HideErrorLabel(View control)
        {

            await Task.WhenAll(
                control.FadeTo(0, 200),
                control.TranslateTo(0, -30, 200, Easing.SinIn)
            );
        }

        /// <summary>
        /// Attached in the markup. Focusing the picker also raises its Focused event, which reaches
        /// TransparentEntry_Focused.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            myPicker.Focus();
        }


        /// <summary>
        /// Disabled: IsEnabled is off, and both the border and the rectangle fill take
        /// DefaultBorderColor. Enabled: the fill resets to Color.White rather than FillColor, and
        /// the border is recomputed with the same rule as errorChanged.
        /// </summary>
        private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconableDatePickerView view = (IconableDatePickerView)bindable;
            if (newValue != null && (bool)newValue)
            {
                view.IsEnabled = false;
                view.BorderColor = view.DefaultBorderColor;
                view.rectangle.FillColor = view.DefaultBorderColor;
            }
            else
            {
                view.rectangle.FillColor = Color.White;
                view.IsEnabled = true;
                // For example, with IsValid false the result is BorderErrorColor whatever the
                // focus. With IsValid true and the picker focused, it is FocusedBorderColor.
                view.BorderColor = view.IsValid ? (view.isFocused ? view.FocusedBorderColor : view.DefaultBorderColor) : view.BorderErrorColor;
            }
        }

        /// <summary>
        /// The flag is cleared even when the value is invalid. Only the colour change is skipped,
        /// so the error border stays after losing focus.
        /// </summary>
        private void TransparentEntry_Unfocused(object sender, FocusEventArgs e)
        {
            isFocused = false;
            if (IsValid)
                BorderColor = DefaultBorderColor;
        }

        /// <summary>
        /// While the value is invalid, focusing keeps BorderErrorColor. The flag still updates, so
        /// a later switch to valid picks FocusedBorderColor.
        /// </summary>
        private void TransparentEntry_Focused(object sender, FocusEventArgs e)
        {
            isFocused = true;
            if (IsValid)
                BorderColor = FocusedBorderColor;
        }
    }
    
}
