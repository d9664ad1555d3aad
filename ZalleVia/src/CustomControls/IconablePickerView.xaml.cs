/*
 * Wraps a Picker in a bordered control with an optional icon, a label and an animated error label,
 * and exposes everything as bindable properties that the control's own XAML reads, because the
 * control is its own BindingContext. Validation comes from any object assigned to
 * ValidatableObject: its IsValid and ErrorMessage are bound onto this control, and each IsValid
 * change shows or hides the error label and recolors the border. BorderColor is derived from three
 * input colors, the validity flag, the disabled flag and the isFocused field that the picker's
 * focus events keep current. SelectedItem is two-way; when a new item arrives, the picker is
 * closed and, if it has no selection yet, its index is looked up in ItemSource.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconablePickerView : ContentView
    {
        #region .ctor
        public IconablePickerView()
        {
            InitializeComponent();
            // Setting the context to the control itself lets the XAML bind straight to these
            // properties, but it also means bindings a page puts on this control resolve against
            // the control unless they name a source.
            BindingContext = this;
            // Subscribed after InitializeComponent because myPicker exists only once the XAML has
            // loaded.
            myPicker.Focused += TransparentEntry_Focused;
            myPicker.Unfocused += TransparentEntry_Unfocused;
        }

        /// <summary>
        /// Mirrors the picker's focus state so ErrorChanged and DisableChanged can pick between the
        /// focused and default border colors without asking the picker.
        /// </summary>
        private bool isFocused = false;

        /// <summary>
        /// Resets the border only while valid, so an error color stays visible after the picker
        /// loses focus.
        /// </summary>
        private void TransparentEntry_Unfocused(object sender, FocusEventArgs e)
        {
            isFocused = false;
            if (IsValid)
                BorderColor = DefaultBorderColor;
        }

        /// <summary>
        /// Highlights the border only while valid; an invalid field keeps BorderErrorColor even
        /// when focused.
        /// </summary>
        private void TransparentEntry_Focused(object sender, FocusEventArgs e)
        {
            isFocused = true;
            if (IsValid)
                BorderColor = FocusedBorderColor;
        }
        #endregion

        /// <summary>
        /// Bottom edge in the parent's coordinates, e.g. Y 100 and Height 48 give 148.
        /// </summary>
        public double BottomY
        {
            get { return Y + Height; }
        }

        public static readonly BindableProperty ValidatableObjectProperty =
            BindableProperty.Create(nameof(ValidatableObject), typeof(object), typeof(IconablePickerView), default(object), BindingMode.OneWay, null, ValidatablePropertyChanged);
        public object ValidatableObject
        {
            get => GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }
        /// <summary>
        /// Binds IsValid and ErrorMessage by property name to the new object, so validity flows in
        /// without the page wiring each one; a null value is ignored and any earlier bindings stay
        /// in place.
        /// </summary>
        private static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is IconablePickerView entry && newValue != null)
            {
                entry.SetBinding(IsValidProperty, new Binding("IsValid", source: newValue));
                entry.SetBinding(ErrorMessageProperty, new Binding("ErrorMessage", source: newValue));
            }
        }

        /// <summary>
        /// Read by SelectedItemChanged to find the index of the selected item in the picker.
        /// </summary>
        public static readonly BindableProperty ItemSourceProperty =
            BindableProperty.Create(nameof(ItemSource), typeof(IList), typeof(IconablePickerView), default(IList), BindingMode.OneWay);
        public IList ItemSource
        {
            get => (IList)GetValue(ItemSourceProperty);
            set => SetValue(ItemSourceProperty, value);
        }

        public static readonly BindableProperty DisplayBindingPathProperty =
            BindableProperty.Create(nameof(DisplayBindingPath), typeof(string), typeof(IconablePickerView), string.Empty, BindingMode.OneWay, null, DisplayPathChanged);
        public string DisplayBindingPath
        {
            get => (string)GetValue(DisplayBindingPathProperty);
            set => SetValue(DisplayBindingPathProperty, value);
        }
        /// <summary>
        /// Turns the path into the picker's ItemDisplayBinding, e.g. "Name" makes each item show
        /// its Name property; null or empty paths are ignored and keep the previous binding.
        /// </summary>
        private static void DisplayPathChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is IconablePickerView entry && newValue is string bindingPath && !string.IsNullOrEmpty(bindingPath))
                entry.myPicker.ItemDisplayBinding = new Binding(bindingPath);
        }

        /// <summary>
        /// Two-way so a bound source receives the item chosen in the picker as well as pushing one
        /// in.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(IconablePickerView), default(object), BindingMode.TwoWay, null, SelectedItemChanged);
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }
        /// <summary>
        /// Null values are ignored. Unfocus closes the picker once an item is chosen. When the
        /// picker has no selection (index -1), for example because the item was set from code, its
        /// index is taken from ItemSource, e.g. the third item gives 2; this relies on ItemSource
        /// already being set.
        /// </summary>
        private static void SelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is IconablePickerView entry && newValue != null)
            {
                entry.myPicker.Unfocus();

                if (entry.myPicker.SelectedIndex == -1)
                    entry.myPicker.SelectedIndex = entry.ItemSource.IndexOf(entry.SelectedItem);
            }
        }

        /// <summary>
        /// Defaults to white and is two-way, so a bound source also sees changes made here.
        /// </summary>
        public static readonly BindableProperty FillColorProperty =
            BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(IconablePickerView), Color.White, BindingMode.TwoWay);
        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        /// <summary>
        /// An output of the handlers in this class: a value set directly is replaced on the next
        /// focus, validity or disabled change.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(IconablePickerView), Color.Default);
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        /// Border color used when the field is valid and unfocused, and also for the border and
        /// fill while disabled.
        /// </summary>
        public static readonly BindableProperty DefaultBorderColorProperty =
            BindableProperty.Create(nameof(DefaultBorderColor), typeof(Color), typeof(IconablePickerView), Color.Default, BindingMode.OneWay);
        public Color DefaultBorderColor
        {
            get => (Color)GetValue(DefaultBorderColorProperty);
            set => SetValue(DefaultBorderColorProperty, value);
        }

        /// <summary>
        /// Border color used only while the field is valid and the picker has focus.
        /// </summary>
        public static readonly BindableProperty FocusedBorderColorProperty =
            BindableProperty.Create(nameof(FocusedBorderColor), typeof(Color), typeof(IconablePickerView), Color.Default, BindingMode.OneWay);
        public Color FocusedBorderColor
        {
            get => (Color)GetValue(FocusedBorderColorProperty);
            set => SetValue(FocusedBorderColorProperty, value);
        }

        /// <summary>
        /// Border color shown whenever IsValid is false.
        /// </summary>
        public static readonly BindableProperty BorderErrorColorProperty =
            BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(IconablePickerView), Color.Default, BindingMode.OneWay);
        public Color BorderErrorColor
        {
            get => (Color)GetValue(BorderErrorColorProperty);
            set => SetValue(BorderErrorColorProperty, value);
        }

        public static readonly BindableProperty ShowDropDownIconProperty =
            BindableProperty.Create(nameof(ShowDropDownIcon), typeof(bool), typeof(IconablePickerView), false, BindingMode.OneWay);
        public bool ShowDropDownIcon
        {
            get => (bool)GetValue(ShowDropDownIconProperty);
            set => SetValue(ShowDropDownIconProperty, value);
        }

        public static readonly BindableProperty ShowIconProperty =
            BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(IconablePickerView), false, BindingMode.OneWay);
        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public static readonly BindableProperty SvgNameProperty =
            BindableProperty.Create(nameof(SvgName), typeof(string), typeof(IconablePickerView), string.Empty, BindingMode.OneWay);
        public string SvgName
        {
            get => (string)GetValue(SvgNameProperty);
            set => SetValue(SvgNameProperty, value);
        }

        public static readonly BindableProperty IsRequiredProperty =
            BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(IconablePickerView), false, BindingMode.OneWay);
        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(TitleText), typeof(string), typeof(IconablePickerView), string.Empty, BindingMode.OneWay);
        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(IconablePickerView), string.Empty, BindingMode.OneWay);
        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public static readonly BindableProperty ShowLabelTextProperty =
            BindableProperty.Create(nameof(ShowLabelText), typeof(bool), typeof(IconablePickerView), true, BindingMode.OneWay);
        public bool ShowLabelText
        {
            get => (bool)GetValue(ShowLabelTextProperty);
            set => SetValue(ShowLabelTextProperty, value);
        }

        public static readonly BindableProperty IsErrorVisibleProperty =
            BindableProperty.Create(nameof(IsErrorVisible), typeof(bool), typeof(IconablePickerView), true, BindingMode.OneWay);
        public bool IsErrorVisible
        {
            get => (bool)GetValue(IsErrorVisibleProperty);
            set => SetValue(IsErrorVisibleProperty, value);
        }

        public static readonly BindableProperty ErrorMessageProperty =
            BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(IconablePickerView), " ", BindingMode.OneWay);
        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }

        /// <summary>
        /// Defaults to true, and the changed callback runs only when the value actually changes, so
        /// ErrorChanged does not fire until validity first becomes false.
        /// </summary>
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(IconablePickerView), true, BindingMode.OneWay, null, ErrorChanged);
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }
        /// <summary>
        /// Valid: hides the error label and chooses focused or default border from isFocused.
        /// Anything else, including null: shows the label and applies BorderErrorColor. The border
        /// changes at once while the label animation runs on without being awaited.
        /// </summary>
        private static void ErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = bindable as IconablePickerView;

            if (newValue != null && (bool)newValue)
            {
                entry.HideErrorLabel(entry.errorLabel);
                if (entry.isFocused)
                    entry.BorderColor = entry.FocusedBorderColor;
                else
                    entry.BorderColor = entry.DefaultBorderColor;
            }
            else
            {
                entry.ShowErrorLabel(entry.errorLabel);
                entry.BorderColor = entry.BorderErrorColor;
            }
        }

        public static readonly BindableProperty IsDisabledProperty =
            BindableProperty.Create(nameof(IsDisabled), typeof(bool), typeof(IconablePickerView), false, BindingMode.OneWay, null, DisableChanged);
        public bool IsDisabled
        {
            get => (bool)GetValue(IsDisabledProperty);
            set => SetValue(IsDisabledProperty, value);
        }

        public static readonly BindableProperty IsReadOnlyProperty =
         BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(IconablePickerView), false, BindingMode.OneWay, null, ReadOnlyChanged);
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Switches the control's visual state, so "ReadOnly" and "Normal" need to be defined in
        /// its visual state groups for this to have any visible effect.
        /// </summary>
        private static void ReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (bindable as IconablePickerView);

            if (newValue is bool && (bool)newValue)
                VisualStateManager.GoToState(entry, "ReadOnly");
            else
                VisualStateManager.GoToState(entry, "Normal");
        }

        /// <summary>
        /// Disabling turns off input and paints both the border and the rectangle fill with
        /// DefaultBorderColor, ignoring validity. Re-enabling restores a white fill and recomputes
        /// the border with the same valid, focused or error rule as ErrorChanged. A later IsValid
        /// change while disabled still recolors the border through ErrorChanged.
        /// </summary>
        private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (bindable as IconablePickerView);

            if (newValue != null && (bool)newValue)
            {
                entry.IsEnabled = false;
                entry.BorderColor = entry.DefaultBorderColor;
                entry.rectangle.FillColor = entry.DefaultBorderColor;
            }
            else
            {
                entry.rectangle.FillColor = Color.White;
                entry.IsEnabled = true;
                entry.BorderColor = entry.IsValid
                    ? (entry.isFocused ? entry.FocusedBorderColor : entry.DefaultBorderColor)
                    : entry.BorderErrorColor;
            }
        }

        /// <summary>
        /// Focusing the picker from a tap anywhere on the control opens it and raises Focused,
        /// which updates isFocused and the border.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            myPicker.Focus();
        }

        /// <summary>
        /// Fades the label to full opacity and slides it back to its resting offset, both over 200
        /// ms in parallel; async void, so the caller continues without waiting.
        /// </summary>
        private async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(1, 200),
                control.TranslateTo(0, 0, 200, Easing.SinOut)
            );
        }

        /// <summary>
        /// Fades the label out while moving it 30 units up over 200 ms; ShowErrorLabel later
        /// returns it to offset 0.
        /// </summary>
        private async void HideErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(0, 200),
                control.TranslateTo(0, -30, 200, Easing.SinIn)
            );
        }
    }
}
