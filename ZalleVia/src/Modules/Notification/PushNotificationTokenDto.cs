/*
 * Request body for registering a device's push notification token and device details.
 */
namespace ZalleVia.Modules.Notification
{
    public class PushNotificationTokenDto
    {
        public string NotificationToken { get; set; }
        public string DeviceInformation { get; set; }
        public string DeviceVersion { get; set; }
    }
}
