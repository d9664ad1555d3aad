/*
 * Sends each app event name to the Adjust SDK as a new tracking event.
 */
using ZalleVia.DS;
using Com.Adjust.Sdk;
using Xamarin.Essentials;

namespace ZalleVia.Droid.DS
{
    public class AdjustService : IAdjustService
    {
        public void TrackAppEvent(string eventName)
        {
            Adjust.TrackEvent(new AdjustEvent(eventName));
        }
    }

}
