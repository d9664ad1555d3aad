/*
 * Wraps a code entry with a bindable Text and gives the inner entry focus on construction, on a
 * tap, and whenever a caller invokes CustomFocus.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login.Partials
{
    public partial class VerificationCodeControl : ContentView
    {
        /// <summary>
        /// The default binding mode is TwoWay, so a change to Text made inside the control updates
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(VerificationCodeControl), string.Empty, BindingMode.TwoWay);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public VerificationCodeControl()
        {
            InitializeComponent();
            oneTimeEntry.Focus();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            oneTimeEntry.Focus();
        }

        public void CustomFocus()
        {
            oneTimeEntry.Focus();
        }
    }
}
