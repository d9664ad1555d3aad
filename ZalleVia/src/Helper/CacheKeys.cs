/*
 * Names the string keys under which the app stores cached objects and settings. Data is found by
 * each string's value, not by the field name. Renaming a field is harmless, but changing a value
 * strands anything already saved under the old string. Several values differ from their field
 * names, such as CurrentSite.
 */
namespace ZalleVia.Helper
{
    public struct CacheKeys
    {
        /// <summary>
        /// DeviceId is a compile-time const, so it can be used where a constant is required. The
        /// other keys are static readonly fields, read at runtime.
        /// </summary>
        public const string DeviceId = "DeviceId";
        public static readonly string MenuAuthorization = "MenuAuthorization";
        public static readonly string CurrentSite = "SelectedSite";
        public static readonly string CurrentSiteId = "CurrentSiteId";
        public static readonly string CurrentProfileId = "CurrentProfileId";
        /// <summary>
        /// Stored under "CurrentProfileGuid", so lookups must keep that exact string.
        /// </summary>
        public static readonly string CurrentProfileExternalId = "CurrentProfileGuid";
        public static readonly string LoginedUser = "LoginedUser";
        public static readonly string AuthenticationToken = "AuthanticetionToken";
        public static readonly string AuthenticationTokenCreateDate = "AuthenticationToken_CreateDate";
        public static readonly string AuthenticationTokenLifeTime = "AuthenticationToken_LifeTime";
        public static readonly string AccessToken = "AccessToken";
        public static readonly string RefreshToken = "RefreshToken";
        public static readonly string IsLoggedIn = "isLoggedIn";
        public static readonly string RememberCredential = "remember_credential";
        public static readonly string LastSelectedMaintanenceFilter = "LastSelectedMaintanenceFilter";
        public static readonly string LastSelectedFaultFilter = "LastSelectedFaultFilter";
        public static readonly string DeviceToken = "DeviceToken";
        public static readonly string SecurityGroup = "SecurityGroup";
        public static readonly string IsRequestLoggingEnabled = "IsRequestLoggingEnabled";
        public static readonly string CurrentCulture = "CurrentCulture";
        public static readonly string Apartments = "apartments";
        public static readonly string Facilities = "Facilities";
        public static readonly string Tour = "Tour";
        public static readonly string InstalledPackages = "InstalledPackages";
    }
}
