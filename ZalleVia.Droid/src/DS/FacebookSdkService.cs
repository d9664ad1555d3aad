/*
 * Logs named app events through one Facebook app-events logger, built once from the application
 * context and shared by all instances.
 */
using Android.App;
using ZalleVia.DS;
using Java.Interop;
using Xamarin.Essentials;
using Xamarin.Facebook.AppEvents;

namespace ZalleVia.Droid.DS
{
    public class FacebookSdkService : IFacebookSdkService
    {
        private static readonly AppEventsLogger logger = AppEventsLogger.NewLogger(Platform.AppContext);

        public void TrackAppEvent(string eventName)
        {
            logger.LogEvent(eventName);
        }
    }
}
