/*
 * Android service that runs when the Firebase instance-ID token is refreshed. It passes a
 * non-empty new token to LoginProvider and, for a logged-in user, subscribes the device to the
 * "global" topic.
 */
using System.Threading.Tasks;
using ZalleVia.Helper;
using Android.App;
using Firebase.Iid;
using Firebase.Messaging;

namespace ZalleVia.Droid.FCM
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            if (!string.IsNullOrEmpty(refreshedToken))
            {
                // The token is sent on a thread-pool task that is not awaited, so the topic
                // subscription below does not wait for it.
                Task.Run(async () =>
                {
                    await LoginProvider.SetDeviceToken(refreshedToken);
                });

                if (LoginProvider.IsLoggedIn())
                    FirebaseMessaging.Instance.SubscribeToTopic("global");
            }
        }
    }
}
