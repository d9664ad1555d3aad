using Xamarin.Essentials;

namespace ZalleVia.Helper
{
    /// <summary>
    /// The back-end channel chosen on the staff-only settings screen (Release until changed), kept
    /// in preferences, and the app version.
    /// </summary>
    public static class SettingsManager
    {
        public static BaseUrlType BaseUrlType => (BaseUrlType)Preferences.Get(nameof(BaseUrlType), (int)BaseUrlType.Release);

        public static string ApplicationVersion => typeof(SettingsManager).Assembly.GetName().Version.ToString();

        public static void ChangeBaseUrl(BaseUrlType baseUrlType) => Preferences.Set(nameof(BaseUrlType), (int)baseUrlType);
    }
}
