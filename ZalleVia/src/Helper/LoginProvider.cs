/*
 * Keeps the signed-in session in device Preferences and CacheHelper: tokens with their creation
 * time and lifetime, the current site and profile, the user, remembered credentials and the push
 * token. SetToken and CacheSite also push the access token and site id into the shared
 * CustomHttpClient headers, and SetToken hands the access token to RefreshTokenHandler, so later
 * requests carry them. IsTokenExpired works only from the stored creation date and lifetime, never
 * by asking the server. Logout unregisters the push token, wipes Preferences and the cache, drops
 * the headers and always ends on the Login page, even when a step throws.
 */
using System;
using ZalleVia.Entities;
using FFImageLoading;
using MvvmHelpers;
using Plugin.FirebasePushNotification;
using ZalleVia.IOC;
using System.Threading.Tasks;
using ZalleVia.Modules.Notification;
using Newtonsoft.Json;
using ZalleVia.DS;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Acr.UserDialogs;
using ZalleVia.Utility;
using ZalleVia.Modules.Login;

namespace ZalleVia.Helper
{
    public static class LoginProvider
    {
        public static async Task SetToken(AuthenticationResponseDto token)
        {
            Preferences.Set(CacheKeys.AccessToken, token.AccessToken);
            Preferences.Set(CacheKeys.RefreshToken, token.RefreshToken);
            Preferences.Set(CacheKeys.IsLoggedIn, true);
            // The creation time is the local DateTime.Now at the moment this runs, so expiry is
            // measured on the device clock from here, not from when the server issued the token.
            Preferences.Set(CacheKeys.AuthenticationTokenCreateDate, DateTime.Now);
            Preferences.Set(CacheKeys.AuthenticationTokenLifeTime, token.LifeTime);
            await CacheHelper.Set(CacheKeys.AuthenticationToken, token);

            RefreshTokenHandler.AccessToken = token.AccessToken;
            CustomHttpClient.Instance.AddTokenToHeader(token.AccessToken);
        }

        public static bool IsTokenExpired()
        {
            PerformanceProfiler.Start("LoginProvider.IsTokenExpired");
            // Using the current time as the default lets a missing key be detected: an unset
            // create date comes back as exactly this value, and that case counts as expired.
            var defaultValue = DateTime.Now;
            var createDate = Preferences.Get(CacheKeys.AuthenticationTokenCreateDate, defaultValue);

            if (createDate == defaultValue) return true;

            var lifeTime = Preferences.Get(CacheKeys.AuthenticationTokenLifeTime, 0);
            // Remaining seconds until expiry; e.g. created 10:00 with lifeTime 3600 and now 10:30
            // gives 11:00 - 10:30 = 1800, not expired, while at 11:01 it is -60, expired. A
            // missing lifetime reads as 0, so any stored date in the past is expired.
            var consumedTime = (createDate.AddSeconds(lifeTime) - DateTime.Now).TotalSeconds;
            var result = consumedTime < 0;
            PerformanceProfiler.Stop("LoginProvider.IsTokenExpired");
            return result;
        }

        public static string GetAccessToken()
        {
            return Preferences.Get(CacheKeys.AccessToken, null);
        }

        public static string GetRefreshToken()
        {
            return Preferences.Get(CacheKeys.RefreshToken, null);
        }

        public static bool IsLoggedIn()
        {
            return Preferences.Get(CacheKeys.IsLoggedIn, false);
        }

        public static async Task SetCurrentSite(SiteItem newSite)
        {
            // GetCurrentSiteId returns -1 when nothing is stored, so the first site is always
            // cached unless its id is -1; picking the already current site again does no writes
            // and no header change.
            if (newSite == null || newSite.SiteId == GetCurrentSiteId()) return;
            await CacheSite(newSite);
        }

        private static async Task CacheSite(SiteItem site)
        {
            await CacheHelper.Set(CacheKeys.CurrentSite, site);
            Preferences.Set(CacheKeys.CurrentSiteId, site.SiteId);
            Preferences.Set(CacheKeys.CurrentProfileId, site.ProfileId);
            Preferences.Set(CacheKeys.CurrentProfileExternalId, site.ProfileExternalId);
            CustomHttpClient.Instance.AddSiteIdToHeader(site.SiteId);
        }

        /// <summary>
        /// Only cached values go; the site id header on CustomHttpClient stays as it was.
        /// </summary>
        public static async Task RemoveCurrentSiteFromCache()
        {
            await CacheHelper.Invalidate<SiteItem>(CacheKeys.CurrentSite);
            Preferences.Remove(CacheKeys.CurrentSiteId);
            Preferences.Remove(CacheKeys.CurrentProfileId);
            Preferences.Remove(CacheKeys.CurrentProfileExternalId);
        }

        public static SiteItem GetCurrentSite()
        {
            return CacheHelper.Get<SiteItem>(CacheKeys.CurrentSite);
        }

        public static int GetCurrentSiteId()
        {
            return Preferences.Get(CacheKeys.CurrentSiteId, -1);
        }

        public static string GetCurrentProfileExternalId()
        {
            return Preferences.Get(CacheKeys.CurrentProfileExternalId, Guid.Empty.ToString());
        }

        public static async Task SetUser(User user)
        {
            await CacheHelper.Set(CacheKeys.LoginedUser, user);
        }

        public static User GetUser()
        {
            return CacheHelper.Get<User>(CacheKeys.LoginedUser);
        }

        public static async Task SetCredential(string email, string password)
        {
            var credential = new LoginCredential
            {
                Email = email,
                Password = password
            };

            await CacheHelper.Set(CacheKeys.RememberCredential, credential,
                TimeSpan.FromMinutes(40)); //40 dakika başına invalid user dönüyor
        }

        public static LoginCredential GetCredential()
        {
            return CacheHelper.Get<LoginCredential>(CacheKeys.RememberCredential);
        }

        public static async Task<string> GetDeviceId()
        {
            // A device id stored under CacheKeys.DeviceId wins. Otherwise the platform service is asked on
            // every call and its answer is not stored. If no ISystemService is registered, the
            // result is null.
            var deviceId = await CacheHelper.GetAsync<string>(CacheKeys.DeviceId, string.Empty);
            // An empty stored id is treated the same as a missing one.
            if (string.IsNullOrEmpty(deviceId))
            {
                var systemService = DependencyService.Get<ISystemService>();
                deviceId = systemService?.GetDeviceId();
            }

            return deviceId;
        }

        /// <summary>
        /// Keeps the push token the platform hands over; NotificationTokenService sends it later.
        /// </summary>
        public static Task SetDeviceToken(string token)
        {
            Preferences.Set(CacheKeys.DeviceToken, token);
            return Task.CompletedTask;
        }

        public static async Task Logout()
        {
            try
            {
                // When not logged in nothing is cleared, but the finally block still navigates to
                // Login.
                if (!IsLoggedIn()) return;
                #region Remove notification token

                // The Firebase token is evaluated first as the default, so it is used only when
                // SetDeviceToken never stored a token.
                var token = Preferences.Get(CacheKeys.DeviceToken, CrossFirebasePushNotification.Current.Token);
                if (!string.IsNullOrWhiteSpace(token))
                {
                    var notificationTokenService = AppContainer.Instance.Resolve<INotificationTokenService>();
                    notificationTokenService.RemoveNotificationToken(token);
                }

                #endregion

                // Clears every preference, not only login keys, so the stored device token and the
                // request logging flag are removed too.
                Preferences.Clear();
                await CacheHelper.InvalidateAll();
                CustomHttpClient.Instance.RemoveHeaders();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
            finally
            {
                // Runs on success, on early return and after a caught exception, making Login the
                // root page with every outcome.
                NavigationManager.SetToMainPage(new Login(), false);
            }
        }

        /// <summary>
        /// Writes a literal access token into Preferences, RefreshTokenHandler and the header, and
        /// backdates the create date by three hours, so IsTokenExpired reports expired whenever the
        /// stored lifetime is under 10800 seconds.
        /// </summary>
        public static void ExpireAuthorizationToken()
        {
            Preferences.Set(CacheKeys.AccessToken, "thisisfakeaccesstoken");
            RefreshTokenHandler.AccessToken = "thisisfakeaccesstoken";
            Preferences.Set(CacheKeys.AuthenticationTokenCreateDate, DateTime.Now.AddHours(-3));
            CustomHttpClient.Instance.AddTokenToHeader("thisisfakeaccesstoken");
        }

        public static void ExpireAuthorizationTokenAndRefreshToken()
        {
            // Only the stored values change; RefreshTokenHandler, the HTTP header and the create
            // date keep their current state.
            Preferences.Set(CacheKeys.AccessToken, "thisIsFakeAccessToken");
            Preferences.Set(CacheKeys.RefreshToken, "thisIsFakeRefreshToken");
        }
    }
}
