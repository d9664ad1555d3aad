/*
 * Settings endpoints for the signed-in user, each exposed as a task that runs on the thread pool
 * through Task.Run. Each remote call builds an ApiCallerBuilder for one route, adds the fallback
 * and retry policies, and issues a GET or PUT, returning the ServiceResult as received. GetUser
 * and GetSites add a step after the call. GetApiTypes and GetChannels make no request and return
 * locally built successful results. The change-password view model relies on UpdateUserPassword.
 */
using Autofac;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Settings
{
    /// <summary>
    /// The contract the settings view models depend on; each method yields a ServiceResult wrapping
    /// the data for one setting or list.
    /// </summary>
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
        Task<ServiceResult<object>> UpdatePushNotificationSubscription(bool pushNotificationPreference);
        Task<ServiceResult<object>> UpdateSmsSubscriptionStatus(int contactPreference);
        Task<ServiceResult<object>> UpdateUserPassword(PasswordDto password);
        Task<ServiceResult<List<EnvironmentDto>>> GetApiTypes();
        Task<ServiceResult<List<KeyValueDto>>> GetChannels();
    }

    public class SettingsService : ISettingsService
    {
        public Task<ServiceResult<User>> GetUser()
        {
            return Task.Run(async () =>
            {
                var result = await new ApiCallerBuilder<User>("user/me", new AccountRequestHelper<User>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
                // The user is stored only when the call succeeded with data. SetUser runs in a
                // separate task that is not awaited, so GetUser returns without waiting for it,
                // and an exception there does not reach this caller.
                if (result != null && result.Success && result.Data != null)
                {
                    _ = Task.Run(async () =>
                    {
                        await LoginProvider.SetUser(result.Data);
                    });
                }

                return result;
            });
        }

        public Task<ServiceResult<List<SiteItem>>> GetSites()
        {
            return Task.Run(async () =>
            {
                var result = await new ApiCallerBuilder<List<SiteItem>>("user/me/profile", new AccountRequestHelper<List<SiteItem>>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("state", ((int)SitePersonState.Active).ToString()), new ApiParameter("type", ((int)RegisterType.Resident).ToString()));

                // Data stays null when the response carried none. Otherwise only Velledor items
                // remain, which can leave an empty list.
                List<SiteItem> whereContainsItems = null;
                if (result.Data != null)
                {
                    // Only items whose Application is Velledor are kept; for example, three items
                    // of which one is Velledor give a one-item list.
                    whereContainsItems = result.Data.Where(c => c.Application == ApplicationType.Velledor).ToList();
                }

                result.Data = whereContainsItems;

                return result;
            });
        }

        public Task<ServiceResult<SiteInformationDto>> GetSiteInformation()
        {
            return Task.Run(() =>
            {
                var result = new ApiCallerBuilder<SiteInformationDto>("api/site/detail", null)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
                return result;
            });
        }

        public Task<ServiceResult<int>> GetEmailSubscriptionStatus()
        {
            // The lambda returns the builder's task, and Task.Run's overload for task-returning
            // functions unwraps it, so callers await the ServiceResult directly.
            return Task.Run(() =>
            {
                var result = new ApiCallerBuilder<int>("user/email-subscription-status-v2", new AccountRequestHelper<int>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
                return result;
            });
        }
        public Task<ServiceResult<int>> GetSmsSubscriptionStatus()
        {
            return Task.Run(() =>
            {
                var result = new ApiCallerBuilder<int>("user/smssubscriptionstatus", new AccountRequestHelper<int>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
                return result;
            });
        }
        public Task<ServiceResult<bool>> GetPushNotificationSubscriptionStatus()
        {
            return Task.Run(() =>
            {
                var result = new ApiCallerBuilder<bool>("user/pushnotificationsubscriptionstatus", new AccountRequestHelper<bool>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
                return result;
            });
        }
        public Task<ServiceResult<object>> UpdateCulture(string culture)
        {
            return Task.Run(() =>
            {
                // The culture goes into the path as given, so "en-US" gives
                // user/me/language/en-US. This PUT sends no body.
                var result = new ApiCallerBuilder<object>($"user/me/language/{culture}", new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync();
                return result;
            });
        }
        public Task<ServiceResult<object>> UpdateEmailSubscriptionStatus(int contactPreference)
        {
            return Task.Run(() =>
            {
                // The preference travels in the query string, and an empty object is sent as the
                // PUT body; for 2, the route is
                // user/updateemailsubscriptionv2?contactPreference=2.
                var result = new ApiCallerBuilder<object>($"user/updateemailsubscriptionv2?contactPreference={contactPreference}", new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(new object());
                return result;
            });
        }
        public Task<ServiceResult<object>> UpdatePushNotificationSubscription(bool pushNotificationPreference)
        {
            return Task.Run(() =>
            {
                // A bool formats as True or False, so true gives
                // ...?pushNotificationPreference=True. No body is sent.
                var result = new ApiCallerBuilder<object>($"user/updatepushnotificationsubscription?pushNotificationPreference={pushNotificationPreference}", new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync();
                return result;
            });
        }
        public Task<ServiceResult<object>> UpdateSmsSubscriptionStatus(int contactPreference)
        {
            return Task.Run(() =>
            {
                // This has the same shape as the e-mail update, with the preference in the query
                // string and an empty object body, but the route is built by concatenation.
                var result = new ApiCallerBuilder<object>("user/updatesmssubscription?contactPreference=" + contactPreference, new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(new object());
                return result;
            });
        }
        public Task<ServiceResult<object>> UpdateUserPassword(PasswordDto password)
        {
            return Task.Run(() =>
            {
                // The PasswordDto holding the old and new password is sent as the PUT body.
                var result = new ApiCallerBuilder<object>("user/me/password", new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(password);
                return result;
            });
        }

        public Task<ServiceResult<List<EnvironmentDto>>> GetApiTypes()
        {
            // No request is made; the environments list from EnvironmentManager is returned with
            // Success set to true.
            var result = Task.Run(() => new ServiceResult<List<EnvironmentDto>>
            {
                Data = EnvironmentManager.Environments,
                Success = true
            });

            return result;
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetChannels()
        {
            var result = Task.Run(() => new ServiceResult<List<KeyValueDto>>
            {
                Data = Enumerable.Range(0, 13).Select(x => new KeyValueDto
                {
                    Id = x,
                    Value = x.ToString()
                }).ToList(),
                Success = true
            });

            return result;
        }



    }
}
