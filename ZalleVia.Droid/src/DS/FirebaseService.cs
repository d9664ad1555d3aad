/*
 * Sends analytics events and screen views to Firebase Analytics, fetching the analytics instance
 * from the current activity on each call.
 */
using Android.Gms.Extensions;
using Android.OS;
using ZalleVia.DS;
using Firebase.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace ZalleVia.Droid.DS
{
    public class FirebaseService : IGAService
    {

        /// <summary>
        /// The category is used twice: as the logged event name and as the item id parameter. The
        /// tracked event goes into the item name.
        /// </summary>
        public void Track_App_Event(string GAEventCategory, string EventToTrack)
        {
            var bundle = new Bundle();
            bundle.PutString(FirebaseAnalytics.Param.ItemId, GAEventCategory);
            bundle.PutString(FirebaseAnalytics.Param.ItemName, EventToTrack);
            bundle.PutString(FirebaseAnalytics.Param.ContentType, "string");
            FirebaseAnalytics.GetInstance(Platform.CurrentActivity).LogEvent(GAEventCategory, bundle);
        }

        public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException)
        {
        }

        public void Track_App_Page(string PageNameToTrack)
        {
            // The screen class is the page name with "Xamarin-" in front of it.
            FirebaseAnalytics.GetInstance(Platform.CurrentActivity).SetCurrentScreen(Platform.CurrentActivity, PageNameToTrack, $"Xamarin-{PageNameToTrack}");
        }
    }
}
