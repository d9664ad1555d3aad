/*
 * Body carrying a device's push notification token.
 */
namespace ZalleVia.Modules.Notification
{
    public class NotificationTokenDto
    {
        public string PushNotificationToken { get; set; }
    }
}
