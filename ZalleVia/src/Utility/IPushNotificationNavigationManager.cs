/*
 * Declares one navigation call driven by a push notification parameter string.
 */
namespace ZalleVia.Utility
{
    public interface IPushNotificationNavigationManager
    {
        void Navigate(string notificationParam);
    }
}
