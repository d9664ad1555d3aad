// Stands in for Plugin.FirebasePushNotification (package not served): the device's push token is
// null until the host sets one.
namespace Plugin.FirebasePushNotification
{
    public interface IFirebasePushNotification
    {
        string Token { get; }
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new FirebasePushNotificationManager();
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        /// <summary>Set by the host when it plays a registered device.</summary>
        public string Token { get; set; }
    }
}
