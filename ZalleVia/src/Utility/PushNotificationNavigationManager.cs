/*
 * Turns a push notification's JSON payload into pages and opens them. Navigate reads a list of
 * page descriptions; the first entry's SiteId decides the path. If it names no site or the current
 * one, each page is built by reflection and pushed at once. For another site, InitSite runs in the
 * background: it switches the current site, rebuilds the main page, waits for
 * App.CanPushNotificationNavigate to turn true again, then refreshes the dashboard before pushing
 * each page. GetPageType and GetPageConstructors throw on anything they cannot resolve, and each
 * page catches its own failure.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.IOC;
using ZalleVia.Modules.Dashboard;
using ZalleVia.Modules.Main;
using ZalleVia.Modules.Settings;
using Autofac;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Utility
{
    public class PushNotificationNavigationManager : IPushNotificationNavigationManager
    {
        public void Navigate(string notificationParameter)
        {
            try
            {
                List<PushNotificationObject> pages = JsonConvert.DeserializeObject<List<PushNotificationObject>>(notificationParameter);
                // A literal "null" payload deserializes to null; malformed JSON throws instead and
                // is caught by the outer handler.
                if (pages == null)
                    return;

                // Only the first entry's SiteId counts; an empty list gives 0, which IsValidSite
                // accepts, so nothing is opened.
                int notificationSiteId = pages.Any() ? pages[0].SiteId : 0;

                if (IsValidSite(notificationSiteId))
                {
                    foreach (PushNotificationObject page in pages)
                    {
                        try
                        {
                            // A failure here skips this page only; the loop goes on with the next
                            // entry.
                            Type type = this.GetPageType(page);
                            List<object> parameters = this.GetPageConstructors(page);
                            // Null arguments make Activator use the parameterless constructor.
                            Page pageObj = (Page)Activator.CreateInstance(type, parameters?.ToArray());
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await NavigationManager.NavigateTo(pageObj, true);
                            });
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    }
                }
                else
                {
                    // Not awaited; InitSite's own exceptions are not caught here.
                    Task.Run(() => InitSite(pages, notificationSiteId));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        async Task InitSite(List<PushNotificationObject> pages, int notificationSiteId)
        {
            // Without internet the notification is dropped with no retry.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return;

            SiteItem currentSite = null;
            ServiceResult<List<SiteItem>> response = await AppContainer.Instance.Resolve<ISettingsService>().GetSites();
            if (response != null && response.Success && response.Data != null && response.Data.Any())
            {
                // If the user has no site with this id, currentSite stays null and nothing opens.
                currentSite = response.Data.FirstOrDefault(x => x.SiteId == notificationSiteId);
            }

            if (currentSite != null)
            {
                await LoginProvider.SetCurrentSite(currentSite);
                // The main page is built again for the site, as the menu's site picker does, and the
                // pages open once its dashboard has loaded.
                App.CanPushNotificationNavigate = false;
                Device.BeginInvokeOnMainThread(() => NavigationManager.SetToMainPage(new Modules.AppStartupPage(currentSite)));
                // Polls every 100 ms with no time limit.
                while (!App.CanPushNotificationNavigate)
                    await Task.Delay(100);

                // Pages open only when the current page is a MainPage whose content is the
                // dashboard with its view model; otherwise the notification is dropped silently.
                if (NavigationManager.GetCurrentPage() is MainPage mainPage)
                {
                    if (mainPage.CurrentContentView is DashboardView dashboardView)
                    {
                        if (dashboardView.BindingContext is DashboardViewModel dashboardViewModel)
                        {
                            foreach (PushNotificationObject page in pages)
                            {
                                try
                                {
                                    Type type = this.GetPageType(page);
                                    List<object> parameters = this.GetPageConstructors(page);
                                    // Runs on the background thread Task.Run started; only the
                                    // refresh and navigation go to the main thread.
                                    Page pageObj = (Page)Activator.CreateInstance(type, parameters?.ToArray());
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        dashboardViewModel.RefreshSelectedSiteName();
                                        await dashboardViewModel.RefreshDashboard();
                                        await NavigationManager.NavigateTo(pageObj, true);
                                    });
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool IsValidSite(int siteId)
        {
            // Zero or a negative id means "any site", so the pages open on whatever site is
            // current.
            return siteId <= 0 || siteId == LoginProvider.GetCurrentSiteId();
        }

        private Type GetPageType(PushNotificationObject page)
        {
            // Looks only in the app's own assembly; a framework type name gives null and throws.
            Type type = page.FullAssemblyName == null ? null : typeof(App).Assembly.GetType(page.FullAssemblyName);
            if (type == null || type.IsAbstract || !typeof(Page).IsAssignableFrom(type))
                throw new InvalidOperationException("Unsupported page type: " + page.FullAssemblyName);
            return type;
        }

        private List<object> GetPageConstructors(PushNotificationObject page)
        {
            if (page.Parameters == null)
                return null;

            Type pageType = this.GetPageType(page);
            // Each parameter type is tried in the app assembly, then through Type.GetType, so
            // "System.String" resolves to string.
            List<Type> ctorTypes = page.Parameters
                .Select(param => param.FullAssemblyName == null ? null : typeof(App).Assembly.GetType(param.FullAssemblyName) ?? Type.GetType(param.FullAssemblyName))
                .ToList();

            // E.g. one parameter "System.String" matches a public constructor taking (string); an
            // unresolved type yields null, which matches no constructor.
            bool matchesConstructor = pageType.GetConstructors().Any(ctor =>
            {
                var ctorParams = ctor.GetParameters();
                return ctorParams.Length == ctorTypes.Count
                    && ctorParams.Select((p, i) => ctorTypes[i] != null && p.ParameterType.IsAssignableFrom(ctorTypes[i])).All(x => x);
            });
            if (!matchesConstructor)
                throw new InvalidOperationException("No matching constructor for page type: " + page.FullAssemblyName);

            List<object> parameters = page.Parameters
                .Select((param, i) => ctorTypes[i] == typeof(string) ? (object)param.JsonObject : JsonConvert.DeserializeObject(param.JsonObject, ctorTypes[i])).ToList();

            // An empty Parameters list still needs a public parameterless constructor to pass the
            // check, and returns null for it.
            return parameters.Any() ? parameters : null;
        }
    }

    /// <summary>
    /// Ekranda gösterilecek sayfa veri modeli
    /// </summary>
    public class PushNotificationObject
    {
        public string FullAssemblyName { get; set; }
        public List<PushNotificationPageConstructor> Parameters { get; set; }
        public bool IsTabNavigation { get; set; }
        /// <summary>
        /// Read only from the first entry of a payload.
        /// </summary>
        public int SiteId { get; set; }
        public string SiteName { get; set; }
        public int ProfileId { get; set; }
    }

    /// <summary>
    /// Sayfanın modeli
    /// </summary>
    public class PushNotificationPageConstructor
    {
        public string FullAssemblyName { get; set; }
        /// <summary>
        /// Passed as-is for a string parameter, otherwise JSON for the resolved type.
        /// </summary>
        public string JsonObject { get; set; }
    }
}
