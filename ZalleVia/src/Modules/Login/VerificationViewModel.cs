/*
 * Backs the two-factor verification screen: it holds the entered code, counts down the code's
 * lifetime and sends the code to the login service. The constructor reads the
 * VerificationCodeRequestDto, and Init then wires the commands and starts the countdown. Accept
 * and the email option call CheckVerifyCodeForTwoFactor, which re-runs CheckUser with the
 * credential stored by LoginProvider. It then opens a fresh verification page, stores the token
 * and opens the startup page, or returns to Login when no credential is stored. Resend restarts
 * the countdown and re-runs CheckUser.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Utility;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Login
{
    public class VerificationViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Fixed at construction: true when the credential contains '@'. It picks the prompt text,
        /// and on resend it makes CheckUser receive the literal "email" instead of the typed code.
        /// </summary>
        private readonly bool IsEmail;
        /// <summary>
        /// Wall-clock start of the current countdown; each StarTimer call overwrites it.
        /// </summary>
        private DateTime CounterStartedTime;
        private string _credential;
        private string _verificationCode;
        /// <summary>
        /// Starts true, so the code counts as disabled until six characters are entered.
        /// </summary>
        private bool _isVerificationCodeDisabled = true;
        private TimeSpan _counterDuration;
        private string _headerIconSource;
        private string _verificationCodeText;
        private bool _canVerifyWithEmail;
        private readonly ILoginService LoginService;

        #endregion

        #region Properties

        public string Credential { get => _credential; set => SetProperty(ref _credential, value); }
        public string VerificationCode
        {
            get => _verificationCode;
            set
            {
                // The field is assigned directly rather than through SetProperty; only
                // IsVerificationCodeDisabled goes through SetProperty. For example, "12345" leaves
                // it disabled and "123456" enables it.
                _verificationCode = value; IsVerificationCodeDisabled = string.IsNullOrEmpty(_verificationCode) || _verificationCode.Length < 6;
            }
        }
        public bool IsVerificationCodeDisabled { get => _isVerificationCodeDisabled; set => SetProperty(ref _isVerificationCodeDisabled, value); }
        public TimeSpan CounterDuration { get => _counterDuration; set => SetProperty(ref _counterDuration, value); }
        public string HeaderIconSource { get => _headerIconSource; set => SetProperty(ref _headerIconSource, value); }
        public string VerificationCodeText { get => _verificationCodeText; set => SetProperty(ref _verificationCodeText, value); }
        public bool CanVerifyWithEmail { get => _canVerifyWithEmail; set => SetProperty(ref _canVerifyWithEmail, value); }
        /// <summary>
        /// Lifetime of the code in seconds, taken from the request or 120 when the request gives
        /// none.
        /// </summary>
        private int VerificationCodeExpirationSeconds { get; set; }
        #endregion

        #region Commands

        public ICommand AcceptCommand { get; set; }
        public ICommand ReSendCommand { get; set; }
        public ICommand NavigateToBack { get; set; }
        public ICommand SendVerifyCodeForEmailCommand { get; set; }
        #endregion

        #region Constructors

        public VerificationViewModel(Page currentPage, VerificationCodeRequestDto codeRequest, ILoginService loginService) : base(currentPage)
        {
            LoginService = loginService;
            Credential = codeRequest.Credential;
            IsEmail = codeRequest.Credential.Contains("@");
            VerificationCodeExpirationSeconds = codeRequest.TwoFactorExpiration ?? 120;
            // The email option is offered only when the server allows it and the credential is not
            // already an email address.
            CanVerifyWithEmail = codeRequest.CanVerifyWithEmail && !IsEmail;
            VerificationCodeText = IsEmail ? AppResources.SmsVerification_EpostaAdresineGonderilen : AppResources.SmsVerification_NumarasinaSmsIle;
            HeaderIconSource = LanguageProvider.GetManagerLogo();
            Init();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Commandlerin atanması ve sayacın başlatıldığı ilk başlangıç fonksiyonu
        /// </summary>
        private void Init()
        {
            InitCommands();
            StarTimer();
        }

        /// <summary>
        /// Commandların atanması
        /// </summary>
        public override void InitCommands()
        {
            AcceptCommand = new CustomCommand(async () =>
            {
                // Only emptiness is checked here; the six-character minimum is kept by
                // IsVerificationCodeDisabled.
                if (!string.IsNullOrEmpty(VerificationCode))
                {
                    await LoadData(true, false, () => CheckVerifyCodeForTwoFactor());
                }
            });

            ReSendCommand = new CustomCommand(async () =>
            {
                // The countdown restarts before the request is sent, so it resets even when the
                // resend result is a failure.
                StarTimer();
                await LoadData(true, false, ResendVerifyCodeForTwoFactor);
            });

            NavigateToBack = new CustomCommand(() =>
            {
                NavigationManager.SetToMainPage(new Login());
            });

            // Passing true makes CheckUser receive "email" in place of the typed code.
            SendVerifyCodeForEmailCommand = new CustomCommand(async e => await LoadData(true, false, () => CheckVerifyCodeForTwoFactor(true)));
            base.InitCommands();
        }

        /// <summary>
        /// Sayacın başlatılması
        /// </summary>
        private void StarTimer()
        {
            // Every start shows the full lifetime again and records a new start time.
            CounterDuration = TimeSpan.FromSeconds(VerificationCodeExpirationSeconds);
            CounterStartedTime = DateTime.Now;
            // Device.StartTimer repeats the callback every second until the callback returns
            // false.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                var diff = (int)(DateTime.Now - CounterStartedTime).TotalSeconds;
                // Once more seconds than the lifetime have passed, the counter shows zero and the
                // timer stops.
                if (diff > VerificationCodeExpirationSeconds)
                {
                    CounterDuration = TimeSpan.FromSeconds(0);
                    return false;
                }

                // The remaining time follows the wall clock when it is more than one second off
                // the shown value, otherwise it steps down by one. Example with 120 seconds: at
                // diff 5 and 118 shown, 115 is shown; at diff 3 and 118 shown, 117 is shown.
                CounterDuration = Math.Abs(VerificationCodeExpirationSeconds - diff - CounterDuration.TotalSeconds) > 1 ? TimeSpan.FromSeconds(VerificationCodeExpirationSeconds - diff) : TimeSpan.FromSeconds(CounterDuration.TotalSeconds - 1);
                // The timer keeps ticking while time remains and stops when the counter reaches
                // zero.
                return CounterDuration.TotalSeconds > 0;
            });
        }


        /// <summary>
        /// Doğrulama kodunun sunucu tarafında kontrolü yapılan fonksiyon,
        /// Eğer kontrol sonucunda sorun yoksa normal login servisine kayıt edilen telefon numarası,
        /// ya da email adresi gönderilir
        /// Eğer kod başarısız ise kullanıcıya bir hata gösterilir
        /// Eğer doğrulama backend tarafından kabul edilmedi ise bir sonraki kullanılacak doğrulama yöntemine yönlenir
        /// </summary>
        public async Task CheckVerifyCodeForTwoFactor(bool isEmail = false)
        {
            // The credential comes from LoginProvider; without one, the user is sent back to
            // Login.
            var credential = LoginProvider.GetCredential();
            if (credential != null)
            {
                var result = await LoginService.CheckUser(credential.Email, credential.Password, isEmail ? "email" : VerificationCode);
                // This runs before the Success check for both outcomes; nothing more happens after
                // a failure.
                await ControlServiceResult(result);
                if (result.Success)
                {
                    // When the server still asks for two-factor, the credentials are stored again
                    // and a new verification page replaces this one, using the server's
                    // credential, email availability and expiry.
                    if (result.Data.TwoFactorEnabled)
                    {
                        await LoginProvider.SetCredential(credential.Email, credential.Password);
                        NavigationManager.SetToMainPage(new VerificationPagePage(new VerificationCodeRequestDto
                        {
                            Credential = result.Data.Credential,
                            CanVerifyWithEmail = result.Data.HasEmail,
                            TwoFactorExpiration = result.Data.TwoFactorExpiration
                        }));
                        // Returning here skips token storage for the two-factor case.
                        return;
                    }
                    // Without two-factor, the result data is stored as the token and the app
                    // startup page becomes the main page.
                    await LoginProvider.SetToken(result.Data);
                    NavigationManager.SetToMainPage(new AppStartupPage());
                }
            }
            else
            {
                NavigationManager.SetToMainPage(new Login());
            }
        }

        /// <summary>
        /// Tekrar doğrulama kodunun gönderilmesi sağlanan fonksiyon
        /// </summary>
        public async Task ResendVerifyCodeForTwoFactor()
        {
            var credential = LoginProvider.GetCredential();
            if (credential != null)
            {
                // Unlike the accept path, this uses the IsEmail field: an email credential sends
                // "email", and any other credential sends whatever code is currently typed, which
                // may be null.
                var result = await LoginService.CheckUser(credential.Email, credential.Password, IsEmail ? "email" : VerificationCode);
                await ControlServiceResult(result);
                if (result.Success)
                {
                    //Bu kısımdan sonra 2Factor Authentication mantığı devreye giriyor
                    //Açık değil ise normal devam ediliyor
                    //Açık ise CheckVerifyCodeForTwoFactor fonksiyonu ile kontrol ediliyor
                    if (result.Data?.TwoFactorEnabled == true)
                    {
                        await LoginProvider.SetCredential(credential.Email, credential.Password);
                    }
                }
            }
            else
            {
                // Without a stored credential the user is sent back to the login page.
                NavigationManager.SetToMainPage(new Login());
            }
        }

        #endregion
    }
}
