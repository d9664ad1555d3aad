/*
 * Turns incoming Firebase messages that carry a notification payload into Android notifications
 * whose tap opens SplashActivity. OnMessageReceived reads the body and title plus the optional
 * param, siteId and trackingId data values, then hands them to SendNotification. SendNotification
 * puts those three values as extras on an intent and wraps it in a one-shot pending intent. It
 * then posts the notification under a random id: below API 26 without a channel, from API 26 on a
 * channel it registers first.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Firebase.Messaging;
using Android.Media;

namespace ZalleVia.Droid.FCM
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        public override void OnMessageReceived(RemoteMessage message)
        {
            // A null message, or a data-only message with no notification part, is ignored and
            // shows nothing.
            if (message?.GetNotification() == null)
                return;

            var msgBody = message.GetNotification().Body;
            var msgTitle = message.GetNotification().Title;
            // Each of these three values stays an empty string when its key is absent, because
            // ContainsKey short-circuits before TryGetValue can overwrite it.
            var param = "";
            if (message.Data.ContainsKey("param") && message.Data.TryGetValue("param",out param))
                param = message.Data["param"];
            var siteId = "";
            if (message.Data.ContainsKey("siteId") && message.Data.TryGetValue("siteId", out siteId))
            {
            }
            var trackingId = "";
            if (message.Data.ContainsKey("trackingId") && message.Data.TryGetValue("trackingId", out trackingId))
            {
            }

            // A null or empty title is replaced by a fixed default title.
            SendNotification(msgBody, string.IsNullOrEmpty(msgTitle) ? "Velledor Yönetici" : msgTitle, param, siteId, trackingId);
        }

        void SendNotification(string message, string title, string param, string siteId, string trackingId)
        {
            // API levels below 26 have no notification channels, so this branch builds the
            // notification without one.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                var intent = new Intent(this, typeof(SplashActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.PutExtra("param", param);
                intent.PutExtra("siteId", siteId);
                intent.PutExtra("trackingId", trackingId);
                intent.AddFlags(ActivityFlags.ClearTop);
                // The same random value is also passed to Notify as the notification id, so a new
                // alert normally does not replace an earlier one.
                var id = new System.Random().Next();
                // The id also serves as the request code, so the tap opens SplashActivity with
                // this alert's param, siteId and trackingId.
                var pendingIntent = PendingIntent.GetActivity(this, id, intent, PendingIntentFlags.OneShot);
                var notificationBuilder = new Notification.Builder(this)
                    .SetSmallIcon(Resource.Drawable.icnotification)
                    .SetContentTitle(title)
                    .SetContentText(message)
                    .SetAutoCancel(true)
                    .SetStyle(new Notification.BigTextStyle().BigText(message))
                    .SetContentIntent(pendingIntent);
                // Without a channel, sound, vibration and lights come from the notification
                // itself; All turns on the system defaults for each.
                notificationBuilder.SetDefaults(NotificationDefaults.All);
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                notificationManager.Notify(id, notificationBuilder.Build());
            }
            else
            {
                // The id set on the builder must match the channel created below, so that the
                // posted notification belongs to that channel.
                var CHANNELID = "zallevia_channel";
                var channelName = "ZalleVia";
                var intent = new Intent(this, typeof(SplashActivity));
                intent.PutExtra("param", param);
                intent.PutExtra("siteId", siteId);
                intent.PutExtra("trackingId", trackingId);
                intent.AddFlags(ActivityFlags.ClearTop);
                var id = new System.Random().Next();
                var pendingIntent = PendingIntent.GetActivity(this, id, intent, PendingIntentFlags.OneShot);
                // The builder is disposed when the using block ends, after Build has produced the
                // notification.
                using (var notificationBuilder = new Notification.Builder(this)
                            .SetSmallIcon(Resource.Drawable.nicon)
                            .SetContentTitle(title)
                            .SetContentText(message)
                            .SetAutoCancel(true)
                            .SetStyle(new Notification.BigTextStyle().BigText(message))
                            .SetContentIntent(pendingIntent)
                            .SetChannelId(CHANNELID))
                {
                    if ((int)Build.VERSION.SdkInt < 26)
                    {
                        return;
                    }
                    // Creating a channel whose id already exists does not add a second one, so
                    // repeating this for each message keeps a single channel. It must happen
                    // before Notify.
                    var notificationChannel = new NotificationChannel(CHANNELID, channelName, NotificationImportance.Default)
                    {
                        Description = "ZalleVia Messages appear in this channel"
                    };
                    notificationChannel.EnableLights(true);
                    notificationChannel.EnableVibration(true);
                    // Android reads the array as alternating off and on durations in milliseconds,
                    // starting with a delay.
                    notificationChannel.SetVibrationPattern(new long[] { 100, 200, 300, 400, 500, 400, 300, 200, 400 });
                    var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                    notificationManager.CreateNotificationChannel(notificationChannel);
                    notificationManager.Notify(id, notificationBuilder.Build());

                }

            }

        }
    }
}
