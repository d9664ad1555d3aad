/*
 * Declares asynchronous user and site settings calls. They read the user, the sites and the site
 * information, and read and update email, SMS and push subscription state. They also change
 * culture and password and list API types and channels. Email and SMS preferences travel as int,
 * push as bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;

namespace ZalleVia.Modules.Settings
{
    public interface ISettingsService
    {
        Task<ServiceResult<User>> GetUser();
        Task<ServiceResult<List<SiteItem>>> GetSites();
        Task<ServiceResult<SiteInformationDto>> GetSiteInformation();
        Task<ServiceResult<int>> GetEmailSubscriptionStatus();
        Task<ServiceResult<int>> GetSmsSubscriptionStatus();
        Task<ServiceResult<bool>> GetPushNotificationSubscriptionStatus();
        Task<ServiceResult<object>> UpdateCulture(string culture);
        Task<ServiceResult<object>> UpdateEmailSubscriptionStatus(int contactPreference);
        Task<ServiceResult<object>> UpdateSmsSubscriptionStatus(int contactPreference);
        Task<ServiceResult<object>> UpdatePushNotificationSubscription(bool pushNotificationPreference);
        Task<ServiceResult<object>> UpdateUserPassword(PasswordDto password);
        /// <summary>
        /// GetApiTypes returns EnvironmentDto items, not key-value pairs like GetChannels.
        /// </summary>
        Task<ServiceResult<List<EnvironmentDto>>> GetApiTypes();
        Task<ServiceResult<List<KeyValueDto>>> GetChannels();
    }

    /// <summary>
    /// All equals Velledor plus Campaign (1 + 2 = 3).
    /// </summary>
    public enum ContactPreference
    {
        /// <summary>
        /// None is 0, so an unset ContactPreference reads as None.
        /// </summary>
        None = 0,
        Velledor = 1,
        Campaign = 2,
        All = 3,
    }
}
