/*
 * Verification page that focuses its code control when shown and resets the view model's counter
 * duration to zero when the page disappears.
 */
using ZalleVia.Helper;
using Autofac;
using MvvmHelpers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPagePage : VerificationPageBase
    {

        /// <summary>
        /// The code request reaches the base as an Autofac TypedParameter, matched by its type.
        /// </summary>
        public VerificationPagePage(VerificationCodeRequestDto codeRequest) : base(new TypedParameter(typeof(VerificationCodeRequestDto), codeRequest))
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            verificationControl.Focus();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // When the binding context is not a VerificationViewModel, the cast yields null and
            // nothing is reset.
            var _vm = BindingContext as VerificationViewModel;

            if (_vm != null)
                _vm.CounterDuration = TimeSpan.FromSeconds(0);
        }
    }
}
