/*
 * Backs the login screen. Commands check the entered user name and password and then run Login
 * through the base LoadData, while the other commands switch the main page or open the website in
 * the external browser. Login calls CheckUser without a two-factor value. It then either moves to
 * the verification page when two-factor is enabled, or stores the returned token and starts the
 * app.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.ForgetPassword;
using ZalleVia.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Login
{
    public class LoginViewModel : BaseViewModel
    {
        public string Email { get; set; }
        public string Password { get; set; }

        private bool _footerIsVisible;

        public bool FooterIsVisible
        {
            get => _footerIsVisible;
            set
            {
                _footerIsVisible = value;
                OnPropertyChanged(nameof(FooterIsVisible));
            }
        }

        public ICommand LoginCommand { get; set; }
        public ICommand FooterCommand { get; set; }
        public ICommand BackLoginCommand { get; set; }
        public ICommand DoNotHaveAccountCommand { get; set; }
        public ICommand OpenWebSiteCommand { get; set; }
        public ICommand OpenWebSiteManagerAppCommand { get; set; }
        private readonly ILoginService LoginService;

        public LoginViewModel(Page currentPage, ILoginService loginService) : base(currentPage)
        {
            // The footer is shown only on Android.
            FooterIsVisible = Device.RuntimePlatform == Device.Android;
            LoginService = loginService;
            Init();
        }

        private void Init()
        {
            InitCommands();
        }

        public override void InitCommands()
        {
            LoginCommand = new CustomCommand(async () =>
            {
                // The user name is checked before the password, so an empty form reports the user
                // name error first.
                if (!IsValidUserName())
                {
                    await ShowErrorInformationPopup(AppResources.LoginViewModel_KullaniciAdiVeyaSifreniz);
                    return;
                }

                if (string.IsNullOrEmpty(Password))
                {
                    await ShowErrorInformationPopup(AppResources.LoginViewModel_GirisYapabilmenizIcinSifrenizi);
                    return;
                }

                await LoadData(true, false,Login);
            });

            FooterCommand = new CustomCommand(() =>
            {
                NavigationManager.SetToMainPage(new ForgetPasswordView(), false);
            });

            BackLoginCommand = new CustomCommand(() =>
            {
                NavigationManager.SetToMainPage(new Login(), false);
            });

            DoNotHaveAccountCommand = new CustomCommand(() =>
            {
                NavigationManager.SetToMainPage(new DoNotHaveAccount(), false);
            });

            OpenWebSiteCommand = new CustomCommand(async () =>
            {
                await Launcher.OpenAsync(new Uri("https://www.propertysite.example"));
            });
            
            OpenWebSiteManagerAppCommand = new CustomCommand(async () =>
            {
                await Launcher.OpenAsync(new Uri("https://www.propertysite.example/yonetici-mobil"));
            });
            
            base.InitCommands();
        }

        /// <summary>
        /// Accepts any text containing "@", or a numeric string 7 to 16 characters long. For
        /// example, "5551234567" parses as a decimal and has length 10, so it returns true. "12345"
        /// parses but has length 5, so it falls through to the "@" check and returns false.
        /// </summary>
        private bool IsValidUserName()
        {
            if (string.IsNullOrEmpty(Email))
            {
                return false;
            }

            var hasAtSymbol = Email.Contains("@");
            if (decimal.TryParse(Email, out _) && Email.Length > 6 && Email.Length < 17)
            {
                return true;
            }

            return hasAtSymbol;
        }

        /// <summary>
        /// The result is passed to ControlServiceResult first, and navigation happens only on
        /// success with data.
        /// </summary>
        public async Task Login()
        {
            var result = await LoginService.CheckUser(Email, Password);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // When two-factor is enabled, the email and password are stored through
                // LoginProvider, no token is saved yet, and the method returns before the startup
                // page.
                if (result.Data.TwoFactorEnabled)
                {
                    await Helper.LoginProvider.SetCredential(Email, Password);
                    // Skips navigation when the verification page is already the main page, so a
                    // second login does not replace it with a new instance.
                    if (Application.Current.MainPage.GetType() != typeof(VerificationPagePage))
                    {
                        NavigationManager.SetToMainPage(new VerificationPagePage(new VerificationCodeRequestDto
                        {
                            Credential = result.Data.Credential,
                            CredentialType = CredentialType.PhoneNumber,
                            CanVerifyWithEmail = result.Data.HasEmail,
                            TwoFactorExpiration = result.Data.TwoFactorExpiration,
                        }));
                    }

                    return;
                }
                
                // The token is stored before switching to AppStartupPage.
                await Helper.LoginProvider.SetToken(result.Data);
                NavigationManager.SetToMainPage(new AppStartupPage());
            }
        }
    }
}
