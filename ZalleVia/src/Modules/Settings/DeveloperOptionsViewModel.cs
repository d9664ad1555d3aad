/*
 * Backs a developer settings screen that shows build and session details and offers debug tools:
 * copying tokens, toggling request logging, changing API environment, impersonating a user and
 * clearing caches. The constructor blocks on a local-network check, and sensitive values (tokens,
 * impersonation rights, the logging preference) are loaded only when that check passes. After
 * that, Init loads channels and API types through the base LoadData helper. The environment popup
 * needs Channels to be loaded before it can open. Impersonation and cache clearing both end by
 * replacing the main page with a fresh AppStartupPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.RequestLog;
using ZalleVia.Utility;
using MvvmHelpers;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
    public class DeveloperOptionsViewModel : BaseViewModel
    {
        #region Properties

        private readonly ISettingsService Service;
        private readonly ILoginService LoginService;

        /// <summary>
        /// Created on first use by ShowChangeEnvironmentPopupCommand and reused afterwards,
        /// together with its model.
        /// </summary>
        private ChangeEnvironmentPopup ChangeEnvironmentPopup { get; set; }
        private ChangeEnvironmentPopupModel ChangeEnvironmentPopupModel { get; set; }
        /// <summary>
        /// Stays null until GetChannels succeeds; until then the environment popup command does
        /// nothing.
        /// </summary>
        private List<KeyValueDto> Channels { get; set; }

        /// <summary>
        /// Read by ImpersonateCommand; a null or empty value makes that command a no-op.
        /// </summary>
        public string ImpersonatingUser { get; set; }
        
        private ObservableRangeCollection<EnvironmentDto> _apiTypes;

        public ObservableRangeCollection<EnvironmentDto> ApiTypes
        {
            get => _apiTypes;
            set
            {
                _apiTypes = value;
                OnPropertyChanged(nameof(ApiTypes));
            }
        }

        private string _applicationVersion;

        public string ApplicationVersion
        {
            get => _applicationVersion;
            set
            {
                _applicationVersion = value;
                OnPropertyChanged(nameof(ApplicationVersion));
            }
        }

        private int _siteId;

        public int SiteId
        {
            get => _siteId;
            set
            {
                _siteId = value;
                OnPropertyChanged(nameof(SiteId));
            }
        }

        private string _accessToken;
        public string AccessToken
        {
            get => _accessToken;
            set
            {
                _accessToken = value;
                OnPropertyChanged(nameof(AccessToken));
            }
        }
        
        private string _refreshToken;
        public string RefreshToken
        {
            get => _refreshToken;
            set
            {
                _refreshToken = value;
                OnPropertyChanged(nameof(RefreshToken));
            }
        }
        
        private string _pushNotificationToken;

        public string PushNotificationToken
        {
            get => _pushNotificationToken;
            set
            {
                _pushNotificationToken = value;
                OnPropertyChanged(nameof(PushNotificationToken));
            }
        }

        private bool _isRequestLoggingEnabled;

        /// <summary>
        /// Besides notifying, each assignment starts or stops request logging and shake detection,
        /// so setting it is a side effect and not only a UI flag.
        /// </summary>
        public bool IsRequestLoggingEnabled
        {
            get => _isRequestLoggingEnabled;
            set
            {
                _isRequestLoggingEnabled = value;
                OnPropertyChanged(nameof(IsRequestLoggingEnabled));
                // Any exception from the profiler or the accelerometer (Xamarin.Essentials throws
                // where the sensor is unsupported) is written to the console, so the toggle value
                // still changes.
                try
                {
                    if (_isRequestLoggingEnabled)
                    {
                        PerformanceProfiler.StartRequestLogging();
                        // While logging is on, shaking the device opens the request log page
                        // through AccelerometerOnShakeDetected.
                        Accelerometer.ShakeDetected += AccelerometerOnShakeDetected;
                        Accelerometer.Start(SensorSpeed.UI);
                    }
                    else
                    {
                        PerformanceProfiler.StopRequestLogging();
                        Accelerometer.Stop();
                        // The handler is detached after the sensor is stopped, so a late shake
                        // event cannot open the log page once logging is off.
                        Accelerometer.ShakeDetected -= AccelerometerOnShakeDetected;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }

        private bool _isLocalNetwork;
        public bool IsLocalNetwork
        {
            get => _isLocalNetwork;
            set
            {
                _isLocalNetwork = value;
                OnPropertyChanged(nameof(IsLocalNetwork));
            }
        }

        private bool _canImpersonate;
        
        public bool CanImpersonate
        {
            get => _canImpersonate;
            set
            {
                _canImpersonate = value;
                OnPropertyChanged(nameof(CanImpersonate));
            }
        }
        #endregion
        
        #region Commands

        public ICommand CloseCommand { get; set; }
        public ICommand ShowChangeEnvironmentPopupCommand { get; set; }
        public ICommand CopyToClipboardCommand { get; set; }
        public ICommand ImpersonateCommand { get; set; }
        public ICommand ClearCacheCommand { get; set; }

        #endregion
        public DeveloperOptionsViewModel(Page currentPage, ISettingsService service, ILoginService loginService) : base(currentPage)
        {
            Service = service;
            LoginService = loginService;
            ApplicationVersion = Helper.EnvironmentManager.ApplicationVersion;
            SiteId = LoginProvider.GetCurrentSiteId();
            InitCommands();
            // The work runs on a worker thread, but GetResult waits for it, so every property
            // below is set before Init starts loading data.
            Task.Run(async () =>
            {
                IsLocalNetwork = await HttpClientExtensions.CheckLocalNetwork();
                // Off the local network, the token properties stay null and CanImpersonate and
                // IsRequestLoggingEnabled stay false.
                if (IsLocalNetwork)
                {
                    AccessToken = LoginProvider.GetAccessToken();
                    RefreshToken = LoginProvider.GetRefreshToken();
                    // Assigning through the property also starts logging and shake detection when
                    // the saved preference is true.
                    IsRequestLoggingEnabled = Preferences.Get(CacheKeys.IsRequestLoggingEnabled, false);
                    var user = LoginProvider.GetUser();
                    // Impersonation needs all three: a non-empty email ending in "velledor.com" in
                    // any case, and a user Type of 90 or above. A null user yields false.
                    CanImpersonate = user != null && !string.IsNullOrEmpty(user.EmailAddress) &&
                                     user.EmailAddress.EndsWith("velledor.com", StringComparison.InvariantCultureIgnoreCase) &&
                                     user.Type >= 90;
                    try
                    {
                        // Falls back to "-" when the plugin has no instance or an empty token, so
                        // the UI never shows a blank value.
                        PushNotificationToken = CrossFirebasePushNotification.Current != null && !string.IsNullOrEmpty(CrossFirebasePushNotification.Current.Token) ? CrossFirebasePushNotification.Current.Token : "-"; 
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
            }).GetAwaiter().GetResult();
            Init();
        }
        #region Methods

        /// <summary>
        /// Channels and API types are loaded through the base LoadData; the two flags are passed
        /// unchanged.
        /// </summary>
        public async void Init()
        {
            await LoadData(true, true, GetChannels, GetApiTypes);
        }

        public override void InitCommands()
        {
            CopyToClipboardCommand = new CustomCommand(async e =>
            {
                // The command parameter must be one of three exact key strings. Any other string
                // or a non-string parameter does nothing.
                if (e is string key)
                {
                    switch (key)
                    {
                        case "AccessToken":
                        {
                            await Clipboard.SetTextAsync(AccessToken);
                            ShowSuccessToast("Access Token Copied To Clipboard.", TimeSpan.FromMilliseconds(500));
                            break;
                        }
                        case "RefreshToken":
                        {
                            await Clipboard.SetTextAsync(RefreshToken);
                            ShowSuccessToast("Refresh Token Copied To Clipboard.", TimeSpan.FromMilliseconds(500));
                            break;
                        }
                        case "PushNotificationToken":
                        {
                            await Clipboard.SetTextAsync(PushNotificationToken);
                            ShowSuccessToast("Push Notification Token Copied To Clipboard.", TimeSpan.FromMilliseconds(500));
                            break;
                        }
                    }
                }
            });
            CloseCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopModalAsync();
            });
            ImpersonateCommand = new CustomCommand(async () =>
            {
                // Blank input is ignored, so no service call is made without a user name.
                if (!string.IsNullOrEmpty(ImpersonatingUser))
                {
                    await LoadData(true, false, ImpersonateUser);
                }
            });
            ShowChangeEnvironmentPopupCommand =
                new Command(async e =>
                {
                    // Both conditions must hold: the parameter must be an EnvironmentDto and
                    // channels must already be loaded. Otherwise the tap is ignored.
                    if (e is EnvironmentDto envDto && Channels != null)
                    {
                        ChangeEnvironmentPopupModel ??= new ChangeEnvironmentPopupModel(Channels);
                        ChangeEnvironmentPopup ??= new ChangeEnvironmentPopup() { BindingContext = ChangeEnvironmentPopupModel };
                        // Only the selection changes on later openings; the model keeps the
                        // Channels list from the first time the popup was built.
                        ChangeEnvironmentPopupModel.SelectedApiType = envDto;
                        await CurrentPage.Navigation.PushPopupAsync(ChangeEnvironmentPopup);
                    }
                });
            ClearCacheCommand = new CustomCommand(async () =>
            {
                // Caches are invalidated before the app restarts at AppStartupPage, so the startup
                // flow loads fresh service data.
                await CacheHelper.InvalidateServiceCaches();
                NavigationManager.SetToMainPage(new AppStartupPage(null), false);
            });
           
            base.InitCommands();
        }

        private async void AccelerometerOnShakeDetected(object sender, EventArgs e)
        {
            // The page is pushed only if no RequestLogPage is already on the modal stack, so
            // repeated shakes do not stack copies. Nothing happens when there is no main page.
            if (Application.Current.MainPage != null && Application.Current.MainPage.Navigation.ModalStack.All(x => x.GetType() != typeof(RequestLogPage)))
            {
                await NavigationManager.PushModalAsync(new RequestLogPage(), false);
            }
        }

        public async Task GetApiTypes()
        {
            // ControlServiceResult runs whatever the outcome. The data is used only on success.
            var result = await Service.GetApiTypes();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // The collection is created lazily, and results are appended to any existing items
                // rather than replacing them.
                ApiTypes ??= new ObservableRangeCollection<EnvironmentDto>();
                ApiTypes.AddRange(result.Data);
            }
        }
        
        public async Task GetChannels()
        {
            var result = await Service.GetChannels();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Same lazy-create-then-append pattern as GetApiTypes;
                // ShowChangeEnvironmentPopupCommand depends on this list being non-null.
                Channels ??= new System.Collections.Generic.List<KeyValueDto>();
                Channels.AddRange(result.Data);
            }
        }
        public async Task ImpersonateUser()
        {
            var result = await LoginService.ImpersonateUser(ImpersonatingUser);
            await ControlServiceResult(result);
            // Success needs both a successful result and non-null token data. Otherwise the
            // failure branch shows a message.
            if (result.Success && result.Data != null)
            {
               // The new token is stored and the cached site is removed before the app restarts at
               // AppStartupPage. This lets startup pick up the impersonated session instead of the
               // previous user's site.
               await LoginProvider.SetToken(result.Data);
               await LoginProvider.RemoveCurrentSiteFromCache();
               NavigationManager.SetToMainPage(new AppStartupPage(null), false);
               // This modal is popped after the main page is replaced.
               await CurrentPage.Navigation.PopModalAsync();
            }
            else
            {
                // The service message is used when present; otherwise a fixed fallback text is
                // shown for three seconds.
                string message = !string.IsNullOrEmpty(result.Message)
                    ? result.Message
                    : "Hata oluştu.";
                ShowSuccessToast(message, TimeSpan.FromSeconds(3));
            }
        }
        #endregion
    }
}
