/*
 * Drives the password-reset request screen: it validates the entered credential, gets a reCAPTCHA
 * token, then asks the login service to send a reset verification code. ContinueCommand runs
 * VerifyCaptcha before SendMail, because SendMail sends the token that VerifyCaptcha stores in
 * ReCaptchaResponse. On success, response headers supply the verification credential and expiry
 * seconds handed to RenewPasswordPage. On failure, the server message is shown in a popup.
 * FooterCommand returns to the login page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.Validation;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Login;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZalleVia.Core.Service;
using ZalleVia.DS;

namespace ZalleVia.Modules.ForgetPassword
{
    public class ForgetPasswordViewModel : BaseViewModel
    {
        private readonly ILoginService LoginService;
        #region Captcha

        /// <summary>
        /// Token from the latest VerifyCaptcha call; it stays null until verification has run once.
        /// </summary>
        private string ReCaptchaResponse { get; set; }
        private IReCaptchaService ReCaptchaService;

        #endregion Captcha
        public ValidatableProperty<string> Email { get; set; }
        public ICommand ContinueCommand { get; set; }
        public ICommand FooterCommand { get; set; }

        public ForgetPasswordViewModel(Page currentPage, ILoginService loginService) : base(currentPage)
        {
            LoginService = loginService;
            Email = new ValidatableProperty<string>(false, false);
            // The only rule is a non-empty value, and the same message is reused for the
            // invalid-input popup.
            Email.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.ForgetPasswordViewModel_EPostaYadaTelefonNumarasi });

            // Init Commands
            InitCommands();
        }
        public override void InitCommands()
        {
            ContinueCommand = new CustomCommand(async () =>
            {
                Email.Validate();
                if (Email.IsValid)
                {
                    await LoadData(true, false, VerifyCaptcha);
                    await LoadData(true, false, SendMail);
                }
                else
                {
                    // Show Info Pop-up is Invalid Data
                    await ShowErrorInformationPopup(AppResources.ForgetPasswordViewModel_EPostaYadaTelefonNumarasi);
                }
            });

            FooterCommand = new CustomCommand((e) =>
            {
                NavigationManager.SetToMainPage(new Login.Login(),false);
            });

            base.InitCommands();
        }

        public async Task VerifyCaptcha()
        {
            // Resolved on first use and kept for later attempts.
            if (ReCaptchaService == null)
                ReCaptchaService = DependencyService.Get<IReCaptchaService>();
            ReCaptchaResponse = await ReCaptchaService.Verify();
        }
        public async Task SendMail()
        {
            RequestResetPasswordDto request = new RequestResetPasswordDto() { Credential = Email.Value };
            var response = await LoginService.SendVerificationCodeForResetPassword(request, ReCaptchaResponse);
            if (response.Success)
            {
                // A missing header yields a default pair whose null Value makes credantial null
                // instead of throwing.
                var credantial = response.ResponseHeaders.FirstOrDefault(c => c.Key == "password-reset-verification-needed").Value?.FirstOrDefault();
                // Expiry in seconds: 120 unless the server sends
                // password-reset-verification-expiration.
                var timeOut = 120;
                if (response.ResponseHeaders.Any(x => x.Key == "password-reset-verification-expiration"))
                {
                    int.TryParse(response.ResponseHeaders.FirstOrDefault(x => x.Key == "password-reset-verification-expiration").Value?.FirstOrDefault(), out timeOut);
                }
                NavigationManager.SetToMainPage(new RenewPasswordPage(credantial,timeOut), false);
            }
            else
            {
                // The server message carries HTML line breaks, which become newlines for the
                // popup.
                string message =  response.Message.Replace("<br />", "\n");
                await ShowErrorInformationPopup(message);
            }
        }
        
    }
}
