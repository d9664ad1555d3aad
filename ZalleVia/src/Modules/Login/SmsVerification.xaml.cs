/*
 * Code-entry page that hands the code request to its base, focuses the entry control when shown,
 * and zeroes the view model's countdown when hidden.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsVerification : SmsVerificationBase
    {
        /// <summary>
        /// The request reaches the base as an Autofac TypedParameter keyed by its type.
        /// </summary>
        public SmsVerification(VerificationCodeRequestDto codeRequest)
             : base(new Autofac.TypedParameter(typeof(VerificationCodeRequestDto), codeRequest))
        {
            InitializeComponent();
        }
       
        protected override void OnAppearing()
        {
            verificationControl.CustomFocus();          
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            var model = BindingContext as SmsVerificationViewModel;          
            // Skipped when BindingContext is not an SmsVerificationViewModel; otherwise the
            // countdown duration is set to zero on leaving.
            if (model!=null)model.CounterDuration = TimeSpan.FromSeconds(0);
        }
    }
}
