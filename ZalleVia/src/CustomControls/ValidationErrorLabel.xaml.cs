/*
 * Animates an error label in and out as IsValid changes. Becoming invalid fades errorLabel to full
 * opacity and slides it to its resting position; becoming valid fades it out while sliding it 30
 * units up. ErrorMessage is only stored here and has no change callback.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public partial class ValidationErrorLabel : ContentView
    {
        #region Bindable Properties
        /// <summary>
        /// Defaults to true. The callback runs only when the value changes, so the first animation
        /// happens on the first switch to false.
        /// </summary>
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(propertyName: "IsValid",
                returnType: typeof(bool),
                declaringType: typeof(ValidationErrorLabel),
                defaultValue: true,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: errorChanged);

        /// <summary>
        /// Defaults to a single space rather than an empty string.
        /// </summary>
        public static readonly BindableProperty ErrorMessageProperty =
            BindableProperty.Create(propertyName: "ErrorMessage",
                returnType: typeof(string),
                declaringType: typeof(ValidationErrorLabel),
                defaultValue: " ",
                defaultBindingMode: BindingMode.OneWay);
        #endregion

        public ValidationErrorLabel()
        {
            InitializeComponent();
        }
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set
            {
                SetValue(IsValidProperty, value);
            }
        }
        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set
            {
                SetValue(ErrorMessageProperty, value);
            }
        }

        private static void errorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as ValidationErrorLabel;
            if (control == null)
                return;
            // A null new value counts as invalid and shows the label.
            bool isValid = newValue != null && (bool)newValue;
            if (isValid)
            {
                control.HideErrorLabel(control.errorLabel);
            }
            else
            {
                control.ShowErrorLabel(control.errorLabel);
            }
        }

        /// <summary>
        /// The fade and the slide run together over 200 ms. Because this is async void, the
        /// callback does not wait for the animation to finish.
        /// </summary>
        async void ShowErrorLabel(View control)
        {
            await Task.WhenAll(control.FadeTo(1, 200), control.TranslateTo(0, 0, 200, Easing.SinOut));
        }

        async void HideErrorLabel(View control)
        {
            // A translation of -30 moves the label up by 30 units as it fades, the reverse of
            // ShowErrorLabel.
            await Task.WhenAll(control.FadeTo(0, 200), control.TranslateTo(0, -30, 200, Easing.SinIn));
        }
    }
}
