/*
 * Backs a general settings screen: it builds the commands for navigation, legal pages, logout,
 * cache reset and a hidden developer menu, and keeps four notification-permission flags in sync
 * with the settings service. On construction it reads the current user's contact details, then
 * loads email, SMS and push subscription states through LoadData. Only after that load finishes
 * does it subscribe to its own PropertyChanged event. From then on, each permission change is sent
 * back to the service and followed by a toast. Loading before subscribing keeps the initial
 * assignments from being echoed back to the server as updates.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Utility;

using Rg.Plugins.Popup.Extensions;

using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
	/// <summary>
	/// Each flag property below raises change notification on every set, even when the value is
	/// unchanged. After Init has subscribed the handler, assigning a permission flag therefore
	/// always triggers a service update.
	/// </summary>
	public class GeneralSettingsViewModel : BaseViewModel
    {
        private bool _hasPhoneNumber;
        private bool _hasEmail;
        private bool _hasEmailPermission;
        private bool _hasSmsPermission;
        private bool _hasSiteEmailPermission;
        private bool _hasPushNotificationPermission;

        public bool HasPhoneNumber
        {
            get => _hasPhoneNumber;
            set
            {
                _hasPhoneNumber = value;
                OnPropertyChanged(nameof(HasPhoneNumber));
            }
        }

        public bool HasEmail
        {
            get => _hasEmail;
            set
            {
                _hasEmail = value;
                OnPropertyChanged(nameof(HasEmail));
            }
        }

        public bool HasEmailPermission
        {
            get => _hasEmailPermission;
            set
            {
                _hasEmailPermission = value;
                OnPropertyChanged(nameof(HasEmailPermission));
            }
        }

        public bool HasSmsPermission
        {
            get => _hasSmsPermission;
            set
            {
                _hasSmsPermission = value;
                OnPropertyChanged(nameof(HasSmsPermission));
            }
        }

        public bool HasSiteEmailPermission
        {
            get => _hasSiteEmailPermission;
            set
            {
                _hasSiteEmailPermission = value;
                OnPropertyChanged(nameof(HasSiteEmailPermission));
            }
        }

        public bool HasPushNotificationPermission
        {
            get => _hasPushNotificationPermission;
            set
            {
                _hasPushNotificationPermission = value;
                OnPropertyChanged(nameof(HasPushNotificationPermission));
            }
        }

        public ICommand ChangeLanguageCommand { get; set; }
        public ICommand DeveloperOptionsCommand { get; set; }
        public ICommand NavigateChangePasswordCommand { get; set; }
        public ICommand NavigateFeedbackCommand { get; set; }
        public ICommand AppRestartCommand { get; set; }
        public ICommand UserAgreementCommand { get; set; }
        public ICommand PrivatePolicyCommand { get; set; }
        public ICommand PrivacyPolicyCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand ResetCacheCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }

        /// <summary>
        /// Counts taps toward opening the developer options. It lives as long as the view model and
        /// is reset only when it reaches the threshold.
        /// </summary>
        private int ClickCount { get;  set; }

        private readonly ISettingsService SettingsService;

		/// <summary>
		/// InitCommands runs before Init so the commands exist before loading starts. The contact
		/// flags are set while the change handler is not yet attached, so they cause no service
		/// calls.
		/// </summary>
		public GeneralSettingsViewModel(Page currentPage, ISettingsService settingsService):base(currentPage)
		{
			SettingsService = settingsService;

			ClickCount = 0;

			InitCommands();

			var user = LoginProvider.GetUser();
			// With no logged-in user, HasPhoneNumber and HasEmail keep their default false.
			if (user != null)
			{
				HasPhoneNumber = !string.IsNullOrEmpty(user.PhoneNumber);
				HasEmail = !string.IsNullOrEmpty(user.EmailAddress);
			}

			Init();
		}

        /// <summary>
        /// This is async void and is started from the constructor, so the constructor returns
        /// before loading completes. Any exception here cannot be awaited by the caller.
        /// </summary>
        public async void Init()
		{
            await LoadData(true, true,  
                            async () => await GetEmailSubscriptionStatus(), 
                            async () => await GetSmsSubscriptionStatus(), 
                            async () => await GetPushNotificationSubscriptionStatus()).ContinueWith(c =>
            {
                // ContinueWith runs once the load task ends, whether it succeeded or not. Only
                // then is the handler attached, so the flag assignments made during loading are
                // not sent back as updates.
                PropertyChanged += GeneralSettingsViewModel_OnPropertyChanged;
            });
		}

        /// <summary>
        /// Sends the matching update for whichever permission flag changed. Changes to
        /// HasPhoneNumber, HasEmail or any other property fall through all branches and do nothing.
        /// </summary>
        private async void GeneralSettingsViewModel_OnPropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            // Both email flags map to a single combined preference value, so a change to either
            // one sends the whole pair.
            if (e.PropertyName == nameof(HasEmailPermission) ||
                e.PropertyName == nameof(HasSiteEmailPermission))
            {
                await LoadData(true, false,
                    async () => await UpdateEmailSubscription());
            }
            else if (e.PropertyName == nameof(HasSmsPermission))
            {
                await LoadData(true, false,
                    async () => await UpdateSmsSubscription());
            }
            else if (e.PropertyName == nameof(HasPushNotificationPermission))
            {
                await LoadData(true, false,
                    async () => await UpdatePushNotificationSubscription());
            }
        }

        public override void InitCommands()
        {
            ChangeLanguageCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new LanguageSettingPage());
            });

            // This uses a plain Command, unlike the others. Each tap increments the counter; the
            // tenth tap opens the developer options modal and sets the count back to zero.
            DeveloperOptionsCommand = new Command(async () =>
            {
                ClickCount = ClickCount + 1;

                if (ClickCount == 10)
                {
                    await NavigationManager.PushModalAsync(new DeveloperOptionsView(), false);
                    ClickCount = 0;
                }
            });

            LogoutCommand = new CustomCommand(async () => await LoginProvider.Logout());

            // Any culture code containing "tr-TR" gets the Turkish page. Every other culture gets
            // the English one. The same rule applies to the two legal-page commands below.
            PrivatePolicyCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new ZalleVia.Modules.WebView.WebViewPage(LanguageProvider.GetCurrentCultureCode().Contains("tr-TR") ? "https://company.example/kvkk-aydinlatma-metni?mobile=true" : "https://www.company.example/en/protection-of-personal-data?mobile=true", AppResources.GeneralSettingsViewModel_KvkkAydinlatmaMetni, false), false));

            UserAgreementCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new ZalleVia.Modules.WebView.WebViewPage(LanguageProvider.GetCurrentCultureCode().Contains("tr-TR") ? "https://www.company.example/yonetici-kullanici-sozlesmesi?mobile=true" : "https://www.company.example/en/management-terms-of-use?mobile=true", AppResources.GeneralSettingsViewModel_KullaniciSozlesmesi, false), false));

            PrivacyPolicyCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new ZalleVia.Modules.WebView.WebViewPage(LanguageProvider.GetCurrentCultureCode().Contains("tr-TR") ? "https://www.company.example/gizlilik-politikasi?mobile=true" : "https://www.company.example/en/privacy-policy?mobile=true", AppResources.GeneralSettingsViewModel_GizllilikSozlesmesi, false), false));

            NavigateChangePasswordCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new SettingsChangePasswordView()));

            // The command parameter is ignored; it only closes every open popup.
            CancelPopupCommand = new CustomCommand(async (e) => await CurrentPage.Navigation.PopAllPopupCustom());

            // Popups are closed before logging out, so the confirmation popup is not left over the
            // screen that logout leads to.
            ResetCacheCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
                await LoginProvider.Logout();
            });

            // Asks for confirmation first. The confirm button runs ResetCacheCommand and the
            // cancel button runs CancelPopupCommand, so both of those must already be assigned
            // above this line.
            AppRestartCommand = new CustomCommand(async () => await ShowActionPopup(AppResources.GeneralSettingsViewModel_BuIslemSonucundaTekrar,
                                                                                      AppResources.BaseViewModel_Evet, 
                                                                                      AppResources.ImageGallery_Vazgec,
                                                                                      "InformationIcon.svg",
                                                                                      ResetCacheCommand,
                                                                                      CancelPopupCommand));

            NavigateFeedbackCommand = new CustomCommand(async () => await NavigationManager.NavigateTo(new Feedback.FeedbackPage()));

            base.InitCommands();
        }

		/// <summary>
		/// Packs the two email flags into one code: both on gives 3, email only gives 2, site email
		/// only gives 1, neither gives 0. For example, email on and site email off returns 2.
		/// </summary>
		private int GetEmailPreference()
		{
			if (HasEmailPermission && HasSiteEmailPermission)
                return 3;

			if (HasEmailPermission)
				return 2;

			if (HasSiteEmailPermission)
				return 1;

			return 0;
		}

		/// <summary>
		/// Decodes the combined code as the inverse of GetEmailPreference. Codes 2 and 3 turn email
		/// on, and codes 1 and 3 turn site email on. For example, 1 yields email off and site email
		/// on. Any other value turns both off.
		/// </summary>
		public async Task GetEmailSubscriptionStatus()
		{
			ServiceResult<int> result = await SettingsService.GetEmailSubscriptionStatus();

            await ControlServiceResult(result);

            // Flags are changed only on success with no message; otherwise they keep their
            // previous values.
            if (result.Success && result.Message == null)
            {
                switch (result.Data)
                {
                    case 0:
                        HasEmailPermission = false;
                        break;
                    case 1:
                        HasEmailPermission = false;
                        break;
                    case 2:
                        HasEmailPermission = true;
                        break;
                    case 3:
                        HasEmailPermission = true;
                        break;
                    default:
                        HasEmailPermission = false;
                        break;
                }

                // The second switch reads the same code for the site email flag, so the two flags
                // are set one after the other.
                switch (result.Data)
                {
                    case 0:
                        HasSiteEmailPermission = false;
                        break;
                    case 1:
                        HasSiteEmailPermission = true;
                        break;
                    case 2:
                        HasSiteEmailPermission = false;
                        break;
                    case 3:
                        HasSiteEmailPermission = true;
                        break;
                    default:
                        HasSiteEmailPermission = false;
                        break;
                }
            }
        }

		/// <summary>
		/// Only code 3 counts as subscribed. Codes 1 and 2, like 0 and any unknown value, leave SMS
		/// off.
		/// </summary>
		public async Task GetSmsSubscriptionStatus()
		{
            ServiceResult<int> result = await SettingsService.GetSmsSubscriptionStatus();

            await ControlServiceResult(result);

            if (result.Success && result.Message == null)
            {
                switch (result.Data)
                {
                    case 0:
                        HasSmsPermission = false;
                        break;
                    case 3:
                        HasSmsPermission = true;
                        break;
                    default:
                        HasSmsPermission = false;
                        break;
                }
            }
        }

        public async Task GetPushNotificationSubscriptionStatus()
        {
            ServiceResult<bool> result = await SettingsService.GetPushNotificationSubscriptionStatus();

            await ControlServiceResult(result);

            // On failure or when a message is present, the push flag keeps its current value.
            if (result.Success && result.Message == null)
            {
                HasPushNotificationPermission = result.Data;
            }

        }

        /// <summary>
        /// Picks the confirmation text when the update succeeded with no message and the error text
        /// otherwise. Both cases go through ShowSuccessToast.
        /// </summary>
        private void ShowUpdateResult(ref ServiceResult<object> result)
        {
            if (result.Success && result.Message == null)
            {
                ShowSuccessToast(AppResources.GeneralSettingsViewModel_AyarlarGuncellendi);
            }
            else
            {
                ShowSuccessToast(AppResources.GeneralSettingsViewModel_AyarlarinizGuncellenirkenBirHata);
            }
        }
        /// <summary>
        /// Sends the preference computed from the current flag pair, runs the shared result check,
        /// then shows the toast.
        /// </summary>
        public async Task UpdateEmailSubscription()
        {
            var result = await SettingsService.UpdateEmailSubscriptionStatus(GetEmailPreference());

            await ControlServiceResult(result);

            ShowUpdateResult(ref result);
        }

        public async Task UpdateSmsSubscription()
        {
            // Encodes SMS as 3 for on and 0 for off, matching the codes read in
            // GetSmsSubscriptionStatus.
            var result = await SettingsService.UpdateSmsSubscriptionStatus(HasSmsPermission ? 3 : 0);

            await ControlServiceResult(result);

            ShowUpdateResult(ref result);
        }

        public async Task UpdatePushNotificationSubscription()
        {
            // Push uses a plain boolean in both directions, so no code mapping is needed.
            var result = await SettingsService.UpdatePushNotificationSubscription(HasPushNotificationPermission);

            await ControlServiceResult(result);

            ShowUpdateResult(ref result);
        }
    }
}
