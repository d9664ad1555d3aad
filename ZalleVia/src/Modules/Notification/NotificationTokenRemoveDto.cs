/*
 * Request body for removing a device's push notification token.
 */
namespace ZalleVia.Modules.Notification
{
    public class NotificationTokenRemoveDto
    {
        public string PushNotificationToken { get; set; }
    }
}
