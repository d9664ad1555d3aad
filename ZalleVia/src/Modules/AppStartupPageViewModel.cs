/*
 * Decides which page the app opens on at startup. A signed-out user goes straight to Login.
 * Otherwise the user, culture and site list are loaded and a current site is chosen: the site
 * passed in for a site change, or else the stored site and profile pair, or else the first site.
 * Menu authorizations and the site's pending status are then loaded to pick DebtInformationPage,
 * MainPage, or a logout with an error popup. The loader methods share their results through the
 * private Sites, MenuItems, IsSitePending and CurrentSite members rather than through return
 * values.
 */
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.DebtInformation;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.Main;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Notification;
using ZalleVia.Modules.Settings;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Modules
{
    public class AppStartupPageViewModel : BaseViewModel
    {
        #region Private Properties

        /// <summary>
        /// Set only by CheckSiteStatus and never reset, so one pending result sticks for the life
        /// of this instance.
        /// </summary>
        private bool IsSitePending { get; set; }
        private SiteItem CurrentSite;
        private List<SiteItem> Sites { get; set; }
        private List<MenuAuthorizationDto> MenuItems { get; set; }
        private string _headerIconSource;
        private bool _isSiteChange;
        private User _user;

        #endregion

        #region Public Properties

        public string HeaderIconSource
        {
            get => _headerIconSource;
            set { _headerIconSource = value; OnPropertyChanged(nameof(HeaderIconSource)); }
        }
        public bool IsSiteChange
        {
            get => _isSiteChange;
            set { _isSiteChange = value; OnPropertyChanged(nameof(IsSiteChange)); }
        }
        public User User
        {
            get => _user;
            set { _user = value; OnPropertyChanged(nameof(User)); }
        }

        #endregion

        #region Dependency Injection

        private readonly ISettingsService SettingsService;
        private readonly ILoginService LoginService;
        private readonly IMenuService MenuService;
        private readonly IDebtInformationService DebtInformationService;

        #endregion

        #region Constructor

        public AppStartupPageViewModel(SiteItem selectedSite, ILoginService loginService, ISettingsService settingsService, IMenuService menuService, IDebtInformationService debtInformationService, Xamarin.Forms.Page currentPage) : base(currentPage)
        {
            LoginService = loginService;
            SettingsService = settingsService;
            MenuService = menuService;
            DebtInformationService = debtInformationService;
            CurrentSite = selectedSite;
            // A non-null site means the user is switching sites, so CheckAndSetMainPage uses it
            // directly and skips the stored-site lookup.
            IsSiteChange = CurrentSite != null;
            HeaderIconSource = LanguageProvider.GetManagerLogo();
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Async void lets the constructor start the startup check without awaiting it, so the
        /// constructor returns before navigation happens.
        /// </summary>
        public async void Init()
        {
            await CheckAndSetMainPage();
        }
        public async Task CheckAndSetMainPage()
        {
            if (!LoginProvider.IsLoggedIn())
            {
                NavigationManager.SetToMainPage(new Login.Login(), false);
                return;
            }
            // Both delegates are passed to the base LoadData, which fills User and Sites as side
            // effects.
            await LoadData(
                       false,
                       false,
                       SetCulture, GetSites);

            // On a site change the passed-in site is stored and used as it is, even though
            // GetSites has still run.
            if (IsSiteChange)
            {
                await LoginProvider.SetCurrentSite(CurrentSite);
                await NavigateToMainTabbedPage();
                return;
            }

            // Sites stays null when GetSites failed or got an empty list, and those paths have
            // already logged out, so there is nothing left to do.
            if (Sites == null)
                return;
            var siteId = LoginProvider.GetCurrentSiteId();
            var profileExternalId = LoginProvider.GetCurrentProfileExternalId();
            // Both the site id and the profile external id must match, so the same site under
            // another profile falls through to the first site.
            CurrentSite = Sites.FirstOrDefault(x => x.SiteId == siteId && x.ProfileExternalId == profileExternalId);
            if (CurrentSite == null)
            {
                // With no stored match, the first site becomes current and is persisted.
                CurrentSite = Sites.FirstOrDefault();
                await LoginProvider.SetCurrentSite(CurrentSite);
            }
            else
            {
                // An already stored site is not persisted again; only its id is added to the
                // shared HTTP client's header.
                CustomHttpClient.Instance.AddSiteIdToHeader(CurrentSite.SiteId);
            }
            // Fire-and-forget, so navigation does not wait for the token save and this method
            // never sees its exceptions.
            _ = Task.Run(async () =>
            {
                await Autofac.ResolutionExtensions.Resolve<INotificationTokenService>(IOC.AppContainer.Instance).SaveNotificationToken(null);
            });
            await NavigateToMainTabbedPage();
        }

        private async Task NavigateToMainTabbedPage()
        {
            App.CanPushNotificationNavigate = false;
            await LoadData(
                        false,
                        false,
                        GetMenuItems, CheckSiteStatus);
            // The pending check takes precedence, so a pending site shows DebtInformationPage even
            // when menu items loaded.
            if (IsSitePending)
            {
                NavigationManager.SetToMainPage(new DebtInformationPage());
                return;
            }
            // MenuItems stays null when the request failed or returned an empty list.
            if (MenuItems == null)
            {
                await HandleExceptionState();
                return;
            }
            NavigationManager.SetToMainPage(new MainPage(MenuItems));
        }

        /// <summary>
        /// Always logs out, but shows the popup only when navigation is not in the
        /// service-unavailable state.
        /// </summary>
        private async Task HandleExceptionState()
        {
            await LoginProvider.Logout();
            if (!NavigationManager.IsServiceUnavailable())
            {
                await ShowErrorInformationPopup(Globalization.AppResources.MainPageViewModel_ProfilinizleEslesenHerhangiBir);
            }
        }

        private async Task SetCulture()
        {
            var currentUserResult = await LoginService.GetUser();
            if (currentUserResult.Success && currentUserResult.Data != null)
            {
                User = currentUserResult.Data;
                await LoginProvider.SetUser(User);
            }
            // When GetUser fails, User keeps its previous value (null on a fresh instance), so the
            // language is set from a null locale.
            LanguageProvider.SetCurrentLanguage(User?.Locale);
        }

        private async Task GetSites()
        {
            var siteResult = await SettingsService.GetSites();
            if (siteResult == null || !siteResult.Success)
            {
                // If any configured environment is Alpha, a failed site request only logs out,
                // with no error popup.
                if (EnvironmentManager.Environments.Any(x => x.Type == EnvironmentType.Alpha))
                {
                    await LoginProvider.Logout();
                    return;
                }
                await HandleExceptionState();
                return;
            }
            if (siteResult.Data == null || !siteResult.Data.Any())
            {
                // An empty site list waits 750 ms before logging out and showing the error.
                await Task.Delay(750);
                await HandleExceptionState();
                return;
            }
            Sites = siteResult.Data;
        }

        private async Task GetMenuItems()
        {
            var menuItemsResults = await MenuService.GetMenuAuthorizations(true);
            if (menuItemsResults != null && menuItemsResults.Success && menuItemsResults.Data != null && menuItemsResults.Data.Any())
            {
                MenuItems = menuItemsResults.Data;
            }
        }

        public async Task CheckSiteStatus()
        {
            var result = await DebtInformationService.IsSitePending();
            // Only a successful true result sets the flag; false, failure or null leaves it
            // unchanged.
            if (result != null && result.Success && result.Data)
            {
                IsSitePending = true;
            }
        }

        #endregion
    }
}
