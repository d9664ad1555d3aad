/*
 * Shows a code field and switches its layout between two custom visual states depending on whether
 * Text holds non-blank content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login.Partials
{
    public partial class VerificationCodeLabel : ContentView
    {
        /// <summary>
        /// The property-changed callback runs on every new value, so a bound code drives the visual
        /// state.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(VerificationCodeLabel), "", BindingMode.OneWay, null, CustomTextChanged);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public VerificationCodeLabel()
        {
            InitializeComponent();
            // Starts in the disabled state because the default Text is empty, and the change
            // callback does not run for the default value.
            GoToState(true);
        }

        private static void CustomTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            VerificationCodeLabel verificationCode = bindable as VerificationCodeLabel;
            if (verificationCode != null)
            {
                var s = newValue as string;
                // Null, empty or whitespace-only text selects the disabled state; any other text
                // selects the enabled one.
                if ( s != null && !string.IsNullOrWhiteSpace(s))
                    verificationCode.GoToState(false);
                else verificationCode.GoToState(true);
            }
        }

        private void GoToState(bool isDisable)
        {
            var state = isDisable ? "CustomDisabled" : "CustomEnabled" ;
            VisualStateManager.GoToState(codeLayout, state);
            VisualStateManager.GoToState(codeLayout, state);
        }
    }
}
