/*
 * Drives the SMS two-factor step of sign-in: it shows the phone number from the code request,
 * tracks the typed code and runs a 120-second countdown. Accept signs in again with the stored
 * credential plus the code, ReSend restarts the countdown and repeats the login check, and Back
 * returns to the login page. Both Accept and ReSend read the credential from LoginProvider and
 * send the user back to login when none is stored. A successful sign-in saves the token and then
 * needs at least one site before moving on to the startup page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Main;
using ZalleVia.Modules.Settings;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Login
{
    public class SmsVerificationViewModel : BaseViewModel
    {
        /// <summary>
        /// May be null; in that case PhoneNumber is left unset.
        /// </summary>
        private readonly VerificationCodeRequestDto CodeRequest;

        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }

        private string _verificationCode;
        public string VerificationCode
        {
            get => _verificationCode;
            set
            {
                _verificationCode = value;
                // A code shorter than six characters counts as incomplete: five digits keep the
                // flag true, and six or more clear it.
                IsVerificationCodeDisabled = string.IsNullOrEmpty(_verificationCode) || _verificationCode.Length < 6;
            }
        }

        private bool _isVerificationCodeDisabled;
        public bool IsVerificationCodeDisabled
        {
            get => _isVerificationCodeDisabled;
            set
            {
                _isVerificationCodeDisabled = value;
                OnPropertyChanged(nameof(IsVerificationCodeDisabled));
            }
        }

        private TimeSpan _counterDuration;
        public TimeSpan CounterDuration
        {
            get => _counterDuration;
            set
            {
                _counterDuration = value;
                OnPropertyChanged(nameof(CounterDuration));
            }
        }

        public ICommand AcceptCommand { get; set; }
        public ICommand ReSendCommand { get; set; }
        public ICommand NavigateToBack { get; set; }
        private readonly ILoginService LoginService;
        private readonly ISettingsService SettingsService;

        public SmsVerificationViewModel(Page currentPage, VerificationCodeRequestDto codeRequest, ILoginService loginService, ISettingsService settingsService) : base(currentPage, false, "")
        {
            LoginService = loginService;
            SettingsService = settingsService;
            CodeRequest = codeRequest;
            if (CodeRequest != null)
            {
                PhoneNumber = CodeRequest.Credential;
            }
            Init();
        }

        private void Init()
        {
            InitCommands();
            StarTimer();
        }
        private void StarTimer()
        {
            // Starts at 120 seconds and loses one second per tick, so it reaches 0 after 120
            // ticks.
            CounterDuration = TimeSpan.FromSeconds(120);
            // Returning false from the callback stops the Xamarin.Forms timer, and returning true
            // schedules the next tick. The value goes no lower than zero, where the timer stops.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                CounterDuration = TimeSpan.FromSeconds(Math.Max(CounterDuration.TotalSeconds - 1, 0));
                if (CounterDuration.TotalSeconds.Equals(0))
                {
                    return false;
                }
                return true;
            });
        }
        public override void InitCommands()
        {
            AcceptCommand = new CustomCommand(async () =>
            {
                // An empty code does nothing. A short code still goes to the server, because only
                // emptiness is checked here.
                if (!string.IsNullOrEmpty(VerificationCode))
                {
                    await LoadData(true, true, CheckVerifyCodeForTwoFactor);
                }
            });

            ReSendCommand = new CustomCommand(async () =>
            {
                // The countdown is reset before the request is sent, so it restarts even if the
                // request then fails.
                StarTimer();
                await LoadData(true, true, ResendVerifyCodeForTwoFactor);
            });

            NavigateToBack = new CustomCommand(() =>
            {
                // Replaces the main page with a new login page instead of popping back.
                NavigationManager.SetToMainPage(new Login(), false);
            });
            base.InitCommands();
        }

        /// <summary>
        /// Without a stored credential the sign-in cannot be repeated, so the user is sent back to
        /// the login page.
        /// </summary>
        public async System.Threading.Tasks.Task CheckVerifyCodeForTwoFactor()
        {
            var credentials = LoginProvider.GetCredential();
            if (credentials != null)
            {
                await LoginBase(credentials.Email, credentials.Password, VerificationCode);
            }
            else
            {
                NavigationManager.SetToMainPage(new Login(), false);
            }
        }

        /// <summary>
        /// Repeats the CheckUser call with the stored credential and the current code. When the
        /// result succeeds with two-factor enabled, the credential is stored again for the next
        /// Accept.
        /// </summary>
        public async System.Threading.Tasks.Task ResendVerifyCodeForTwoFactor()
        {
            var credential = LoginProvider.GetCredential();
            if (credential != null)
            {
                ServiceResult<AuthenticationResponseDto> result = await LoginService.CheckUser(credential.Email, credential.Password, VerificationCode);
                await ControlServiceResult(result);
                if (result.Success && result.Data != null)
                {
                    if (result.Data.TwoFactorEnabled)
                    {
                        await LoginProvider.SetCredential(credential.Email, credential.Password);
                    }
                }
            }
            else
            {
                NavigationManager.SetToMainPage(new Login(), false);
            }
        }

        /// <summary>
        /// Signs in, saves the returned token, then loads the sites. Only when at least one site
        /// comes back does the startup page open and the notification token get saved; otherwise
        /// the user is logged out and shown an error popup. ControlServiceResult is awaited after
        /// each call before its Success flag is read.
        /// </summary>
        public async System.Threading.Tasks.Task LoginBase(string email, string password, string twoFactorValue = "")
        {
            ServiceResult<AuthenticationResponseDto> result = await LoginService.CheckUser(email, password, twoFactorValue);
            await ControlServiceResult(result);
            if (result.Success)
            {
                await LoginProvider.SetToken(result.Data);
                ServiceResult<List<SiteItem>> sitesResult = await SettingsService.GetSites();
                await ControlServiceResult(sitesResult);

                if (sitesResult.Success && sitesResult.Data != null && sitesResult.Data.Any())
                {
                    NavigationManager.SetToMainPage(new AppStartupPage());
                    App.SaveNotificationToken();
                }
                else
                {
                    await LoginProvider.Logout();
                    await ShowErrorInformationPopup("Profilinizle eşleşen herhangi bir site bulunamadı.", "Tamam");
                }

            }
        }
    }
}
