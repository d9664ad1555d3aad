/*
 * Calls the notification HTTP endpoints to fetch a page of in-app notifications, register this
 * device's push token and remove a token. Each method builds its request with ApiCallerBuilder
 * inside Task.Run. Because each lambda returns a task, Task.Run unwraps it, and callers await the
 * API result directly.
 */
namespace ZalleVia.Modules.Notification
{
    using ZalleVia.Core.Service;
    using ZalleVia.Helper;
    using ZalleVia.Utility;
    using Plugin.FirebasePushNotification;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    public class NotificationTokenService : BaseService, INotificationTokenService
    {
        /// <summary>
        /// Sends the page number and a fixed api-version of 1.1 as GET parameters, with both the
        /// fallback and the retry policy applied.
        /// </summary>
        public Task<ServiceResult<List<NotificationDto>>> GetNotificationList(int page = 0)
        {
            return Task.Run(() =>
                new ApiCallerBuilder<List<NotificationDto>>("api/notifications/in-app")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(
                        new ApiParameter("page", page.ToString()),
                        new ApiParameter("api-version", "1.1")
                    )
            );
        }

        public Task<ServiceResult<object>> SaveNotificationToken(string notificationToken)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Only a null argument falls back to the token stored under
                    // CacheKeys.DeviceToken, using the plugin's current token as the default. An
                    // exception here is written to the console, and the method goes on with the
                    // value it already has.
                    notificationToken ??= Preferences.Get(CacheKeys.DeviceToken, CrossFirebasePushNotification.Current.Token);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                
                // With no usable token, the method returns a success result holding an empty
                // string and sends no request.
                if (string.IsNullOrEmpty(notificationToken))
                {
                    return Task.FromResult(new ServiceResult<object>(string.Empty, true));
                }

                var request = new PushNotificationTokenDto
                {
                    NotificationToken = notificationToken,
                    DeviceInformation = $"Device Platform:{DeviceInfo.Platform} Device Model:{DeviceInfo.Name.ToLatinAlphabet()} Device Version:{ DeviceInfo.VersionString }",
                    DeviceVersion = "800"
                };
                
                return new ApiCallerBuilder<object>("api/auth/token/add")
                    .UseRetryPolicy()
                    .PostAsync(request);
            });
        }

        /// <summary>
        /// Posts the token in a NotificationTokenRemoveDto to the update endpoint, with the retry
        /// policy but no fallback policy.
        /// </summary>
        public Task<ServiceResult<object>> RemoveNotificationToken(string pushNotificationToken)
        {
            return Task.Run(() =>
                new ApiCallerBuilder<object>("api/auth/token/update")
                    .UseRetryPolicy()
                    .PostAsync(new NotificationTokenRemoveDto() { PushNotificationToken = pushNotificationToken })
            );
        }
    }
}
