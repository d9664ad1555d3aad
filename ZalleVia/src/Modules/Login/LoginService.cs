/*
 * Sends the account calls (token, user profile, password reset) through ApiCallerBuilder with
 * AccountRequestHelper, and each method runs its call inside Task.Run. The three token calls all
 * post to "token" and differ only in grant type: password, impersonation or refresh_token. The
 * singleton CustomHttpClient's headers are shared state. Extra headers such as the session cookie,
 * the two-factor key and the reCAPTCHA response are added just before a call and removed after it,
 * so later requests do not carry them.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace ZalleVia.Modules.Login
{
    public class LoginService : BaseService, ILoginService
    {
        /// <summary>
        /// Posts a password grant. An empty twoFactorValue is the first login step, while a
        /// non-empty one is sent as the two-factor key header.
        /// </summary>
        public Task<ServiceResult<AuthenticationResponseDto>> CheckUser(string mail, string pass, string twoFactorValue = "")
        {
            return Task.Run(async () =>
            {
                var postedObject = new AuthenticationRequestDto {UserName = mail, Password = pass, GrantType = "password"};
                
                // add session client to header to identify session in velledor
                var deviceId = await LoginProvider.GetDeviceId();
                var sessionClient = new SessionClient
                {
                    Id = $"{AppInfo.PackageName}_{deviceId}",
                    ApplicationName = AppInfo.Name,
                    OperatingSystem = DeviceInfo.Platform.ToString(),
                    LastActivity = DateTime.Now
                };
                // The session client is serialized to JSON and URL-encoded so that quotes, commas
                // and braces fit inside a single cookie value.
                CustomHttpClient.Instance.TryAddHeader("Cookie", $"velledor.session.client=" +
                                                                                $"{System.Web.HttpUtility.UrlEncode(JsonConvert.SerializeObject(sessionClient))}");

                // Clearing the header when no value is given keeps a key from an earlier attempt
                // from going out with a fresh login.
                if (!string.IsNullOrEmpty(twoFactorValue))
                {
                    CustomHttpClient.Instance.AddTwoFactorKeyToHeader(twoFactorValue);
                }
                else
                {
                    CustomHttpClient.Instance.RemoveTwoFactorKeyToHeader();
                }

                // Authorization is disabled because there is no token yet at this point.
                var result = await new ApiCallerBuilder<AuthenticationResponseDto>("token",
                            new AccountRequestHelper<AuthenticationResponseDto>())
                        .UseFallBackPolicy()
                        .UseRetryPolicy()
                        .DisableAuthorization()
                        .PostAsync(postedObject);

                // The two-factor header is dropped only after a successful response that carries
                // data.
                if (result.Success && result.Data != null)
                {
                    CustomHttpClient.Instance.RemoveTwoFactorKeyToHeader();
                }
                
                // The cookie is removed once the call has returned, whatever the result.
                CustomHttpClient.Instance.TryRemoveHeader("Cookie");
                return result;
            });
        }

        /// <summary>
        /// Unlike the other token calls, this one leaves authorization enabled, so it goes out
        /// under the current user's session.
        /// </summary>
        public Task<ServiceResult<AuthenticationResponseDto>> ImpersonateUser(string mail)
        {
            return Task.Run(() =>
            {
                var postedObject = new AuthenticationRequestDto {UserName = mail, GrantType = "impersonation"};

                return new ApiCallerBuilder<AuthenticationResponseDto>("token",
                            new AccountRequestHelper<AuthenticationResponseDto>())
                        .UseFallBackPolicy()
                        .UseRetryPolicy()
                        .PostAsync(postedObject);
            });
        }

        /// <summary>
        /// Exchanges the stored refresh token for new tokens. It uses the retry policy only, with
        /// no fallback policy.
        /// </summary>
        public Task<ServiceResult<AuthenticationResponseDto>> RefreshToken()
        {
            return Task.Run(() =>
            {
                var refreshToken = LoginProvider.GetRefreshToken();
                var postedObject = new AuthenticationRequestDto {RefreshToken = refreshToken, GrantType = "refresh_token"};


                return new ApiCallerBuilder<AuthenticationResponseDto>("token",
                                new AccountRequestHelper<AuthenticationResponseDto>())
                        .UseRetryPolicy()
                        .DisableAuthorization()
                        .PostAsync(postedObject);
            });
        }

        public Task<ServiceResult<User>> GetUser()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<User>("user/me", new AccountRequestHelper<User>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        /// <summary>
        /// The reCAPTCHA header is added only when a response is given, and it is removed under the
        /// same condition after the call.
        /// </summary>
        public Task<ServiceResult<object>> SendVerificationCodeForResetPassword(RequestResetPasswordDto request,
            string reCaptchaResponse)
        {
            return Task.Run(async () =>
            {
                if (!string.IsNullOrEmpty(reCaptchaResponse))
                {
                    CustomHttpClient.Instance.TryAddHeader("g-recaptcha-response", reCaptchaResponse);
                }

                var apiResult = await new ApiCallerBuilder<object>("user/me/password/reset", new AccountRequestHelper<object>())
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DisableAuthorization()
                    .PostAsync(request);
                
                if (!string.IsNullOrEmpty(reCaptchaResponse))
                {
                    CustomHttpClient.Instance.TryRemoveHeader("g-recaptcha-response");
                }
                
                return apiResult;
            });
        }

        /// <summary>
        /// Uses a PUT to the same path that the reset-code request posts to.
        /// </summary>
        public Task<ServiceResult<object>> ResetPassword(ResetPasswordDto resetPasswordDto)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("user/me/password/reset", new AccountRequestHelper<object>())
                        .UseFallBackPolicy()
                        .UseRetryPolicy()
                        .DisableAuthorization()
                        .PutAsync(resetPasswordDto);
            });
        }
    }
}
