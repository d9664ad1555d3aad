/*
 * Drives a password reset screen where the user enters a verification code, a new password and its
 * repeat, while a countdown runs from the given expiry time in seconds. Saving validates all three
 * fields, then sends the credential, code and new password to the login service; on success the
 * app returns to the login page. Resending first gets a reCAPTCHA token, then requests a new code
 * with it and restarts the countdown. The constructor works in a fixed order: the validatable
 * properties must exist before their rules are added, and the timer starts last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.DS;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.Login
{
    public class RenewPasswordViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The moment the current countdown began; each tick measures elapsed time from it, so a
        /// restart by StarTimer resets the count that running tick callbacks see.
        /// </summary>
        private DateTime CounterStartedTime;
        private string _verificationCodeText;
        private TimeSpan _counterDuration;
        private string _credential;
        private string _headerIconSource;
        private readonly ILoginService LoginService;
        private IReCaptchaService ReCaptchaService;
        #endregion

        #region Property
        /// <summary>
        /// Code lifetime in seconds, taken from the constructor's expireTime; it sets both the
        /// starting display and the countdown's stop condition.
        /// </summary>
        private int VerificationCodeTimeSpan { get; set; }

        /// <summary>
        /// Token from the last VerifyCaptcha call, sent with the resend request; it stays null
        /// until the first resend.
        /// </summary>
        private string ReCaptchaResponse { get; set; }


        public ValidatableProperty<string> Password { get; set; }

        public ValidatableProperty<string> PasswordRepeat { get; set; }

        public ValidatableProperty<string> VerificationCode { get; set; }

        public string VerificationCodeText
        {
            get => _verificationCodeText;
            set => SetProperty(ref _verificationCodeText, value);
        }

        public TimeSpan CounterDuration
        {
            get => _counterDuration;
            set => SetProperty(ref _counterDuration, value);
        }

        public string Credential
        {
            get => _credential;
            set => SetProperty(ref _credential, value);
        }

        public string HeaderIconSource
        {
            get => _headerIconSource;
            set => SetProperty(ref _headerIconSource, value);
        }


        #endregion

        #region Command
        public ICommand SaveCommand { get; set; }

        public ICommand LoginPageNavigateCommand { get; set; }


        public ICommand ReSendCommand { get; set; }
        #endregion

        #region Constructor

        public RenewPasswordViewModel(Page currentPage, string credential, int expireTime, ILoginService loginService)
            : base(currentPage)
        {
            LoginService = loginService;
            Credential = credential;

            // A credential containing "@" is treated as an email address; a null credential falls
            // back to the SMS wording.
            var isEmail = Credential?.Contains("@") ?? false;
            VerificationCodeText = isEmail ? AppResources.SmsVerification_EpostaAdresineGonderilen : AppResources.SmsVerification_NumarasinaSmsIle;

            VerificationCodeTimeSpan = expireTime;

            InitCommands();

            Password = new ValidatableProperty<string>(false);
            PasswordRepeat = new ValidatableProperty<string>(false);
            VerificationCode = new ValidatableProperty<string>(false);

            HeaderIconSource = LanguageProvider.GetManagerLogo();

            // Must run after the three properties above are created, since it adds rules to them.
            AddValidations();
            StarTimer();
        }

        #endregion

        #region Methods

        public override void InitCommands()
        {
            SaveCommand = new CustomCommand(async () =>
            {
                if (ValidateFields())
                {
                    await LoadData(true, false, ChangePassword);
                }
                else
                {
                    // Collects only the first error of each invalid field, in the order code,
                    // password, repeat, with a blank line between them.
                    var errors = new List<string>();

                    if (!string.IsNullOrEmpty(VerificationCode.Errors.FirstOrDefault()))
                    {
                        errors.Add(VerificationCode.Errors.First());

                    }
                    if (!string.IsNullOrEmpty(Password.Errors.FirstOrDefault()))
                    {
                        errors.Add(Password.Errors.First());

                    }
                    if (!string.IsNullOrEmpty(PasswordRepeat.Errors.FirstOrDefault()))
                    {
                        errors.Add(PasswordRepeat.Errors.First());

                    }
                    await ShowErrorInformationPopup(string.Join(Environment.NewLine + Environment.NewLine, errors), null);
                }
            });

            // Same navigation as after a successful change, but without the confirmation popup.
            LoginPageNavigateCommand = new CustomCommand(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(100);
                    NavigationManager.SetToMainPage(new Login());
                    await CurrentPage.Navigation.PopAllPopupCustom();
                });
            });

            ReSendCommand = new CustomCommand(async e =>
            {
                // The captcha runs first because ResendVerificationCode sends the
                // ReCaptchaResponse it stores.
                await LoadData(true, false, VerifyCaptcha);
                await LoadData(true, false, ResendVerificationCode);
            });
        }

        private void AddValidations()
        {
            // The code is checked against a required length of 6 and then against its own rule.
            VerificationCode.Validations.Add(new VerificationCodeLengthValidationRule<string>() { RequiredLength = 6 });
            VerificationCode.Validations.Add(new VerificationCodeValidationRule<string>());
            Password.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.RenewPasswordViewModel_SifreAlaniBosBirakilmamalidir });
            Password.Validations.Add(new PasswordValidationRule<string>());
            PasswordRepeat.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.RenewPasswordViewModel_SifreTekrarAlaniBos });
            // The rule keeps its own comparison value, set from the password when the view model
            // is built; the callback below copies each new password into it, so the repeat is
            // checked against the current password and not the one from construction time.
            var compareRule = new StringCompareValidationRule<string>()
            {
                ValidationMessage = AppResources.RenewPasswordViewModel_YazdiginizSifrelerUyusmuyor,
                CompareValue = Password.Value
            };
            PasswordRepeat.Validations.Add(compareRule);
            Password.ValueChangedCallBack = e => compareRule.CompareValue = e?.ToString();
        }

        private void StarTimer()
        {
            // The display starts at the full lifetime, for example 120 s when expireTime is 120.
            // Device.StartTimer repeats the callback every second for as long as it returns true.
            CounterDuration = TimeSpan.FromSeconds(VerificationCodeTimeSpan);
            CounterStartedTime = DateTime.Now;
            Device.StartTimer(TimeSpan.FromSeconds(1),
                () =>
                {
                    var passed = DateTime.Now - CounterStartedTime;
                    // Once the lifetime has passed, the display is set to zero and the timer
                    // stops; with expireTime 0 this happens on the first tick.
                    if (passed.TotalSeconds > VerificationCodeTimeSpan)
                    {
                        CounterDuration = TimeSpan.FromSeconds(0);
                        return false;
                    }
                    // The display is recomputed from the clock only when it is off by more than a
                    // second. Otherwise it steps down by one. With 120 s, after 5.2 s the
                    // display of 115 gives 120-5.2-115 = -0.2, so it becomes 114. Convert.ToInt16
                    // rounds to whole seconds.
                    CounterDuration = (Math.Abs(VerificationCodeTimeSpan - passed.TotalSeconds - CounterDuration.TotalSeconds) > 1)
                        ? TimeSpan.FromSeconds(Convert.ToInt16(VerificationCodeTimeSpan - passed.TotalSeconds)) : TimeSpan.FromSeconds(CounterDuration.TotalSeconds - 1);

                    // The timer also stops when the stepped-down display reaches zero.
                    return CounterDuration.TotalSeconds > 0;
                });
        }


        public bool ValidateFields()
        {
            // All three fields are validated before their results are combined, so every Errors
            // list is current when SaveCommand reads it after a failure.
            Password.Validate();
            PasswordRepeat.Validate();
            VerificationCode.Validate();
            return Password.IsValid && PasswordRepeat.IsValid && VerificationCode.IsValid;
        }

        public async Task ChangePassword()
        {
            var dto = new ResetPasswordDto()
            {
                Credential = Credential,
                ResetCode = VerificationCode.Value,
                NewPassword = Password.Value,
            };
            var response = await LoginService.ResetPassword(dto);
            // A success flag that comes with any message still counts as an error, and that
            // message is shown.
            if (response.Success && response.Message == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(100);
                    // The login page replaces the root before open popups are closed, and the
                    // confirmation is shown after that.
                    NavigationManager.SetToMainPage(new Login());
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await ShowSuccessInformationPopup(AppResources.RenewPasswordViewModel_SifrenizDegistirildi, null);
                });
            }
            else
            {
                var errorMessage = response.Message?.Replace("<br />", "\n"); // manuel olarak API dan gelen message da newline tagı var replace ediyoruz.
                await ShowErrorInformationPopup(errorMessage, null);
            }
        }

        public async Task ResendVerificationCode()
        {
            var dto = new RequestResetPasswordDto()
            {
                Credential = Credential
            };
            var response = await LoginService.SendVerificationCodeForResetPassword(dto, ReCaptchaResponse);
            // The countdown restarts only when the request succeeds; otherwise the old display
            // stays.
            if (response.Success)
            {
                StarTimer();
            }
        }
        public async Task VerifyCaptcha()
        {
            // The service is resolved on first use and kept for later resends.
            if (ReCaptchaService == null)
                ReCaptchaService = DependencyService.Get<IReCaptchaService>();
            ReCaptchaResponse = await ReCaptchaService.Verify();
        }
        #endregion
    }
}
