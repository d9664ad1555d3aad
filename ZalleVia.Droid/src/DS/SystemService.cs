/*
 * Returns the device's Android ID from secure settings as its identifier.
 */
using Android.App;
using Android.Telephony;
using ZalleVia.DS;
using Xamarin.Forms.Internals;
using Patterns = Android.Util.Patterns;
using Android.Provider;

namespace ZalleVia.Droid.DS
{
    public class SystemService : ISystemService
    {
        public string GetDeviceId()
        {
            // Read through the application context's content resolver.
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
