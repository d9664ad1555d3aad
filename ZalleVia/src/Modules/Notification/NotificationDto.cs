namespace ZalleVia.Modules.Notification
{
    /// <summary>
    /// An in-app notification. Param holds the page list that PushNotificationNavigationManager
    /// opens.
    /// </summary>
    public class NotificationDto
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public string Param { get; set; }
    }
}
