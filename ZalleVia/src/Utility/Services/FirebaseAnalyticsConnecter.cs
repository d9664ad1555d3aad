using Xamarin.Forms;
using ZalleVia.DS;

namespace ZalleVia.Utility.Services
{
    /// <summary>
    /// Sends page views and events to the platform's analytics service, when one is registered.
    /// </summary>
    public static class FirebaseAnalyticsConnecter
    {
        public static void Track_App_Page(string pageName) => DependencyService.Get<IGAService>()?.Track_App_Page(pageName);

        public static void Track_App_Event(string category, string eventName) => DependencyService.Get<IGAService>()?.Track_App_Event(category, eventName);
    }
}
