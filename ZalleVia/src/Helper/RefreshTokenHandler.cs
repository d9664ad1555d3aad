/*
 * Message handler that puts the bearer token on outgoing requests and refreshes it when expired or
 * rejected. SendAsync stamps ApplicationName, runs CheckAccessToken and sends with the static
 * AccessToken. On a 401 for a request that had an Authorization header, it forces one refresh and
 * sends once more. Refreshes are serialized by a process-wide semaphore so concurrent requests do
 * not each refresh, and a failed refresh logs the user out.
 */
using ZalleVia.DS;
using ZalleVia.Entities;
using ZalleVia.IOC;
using ZalleVia.Modules.Login;
using Autofac;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    public class RefreshTokenHandler : DelegatingHandler
    {
        public static string AccessToken;
        static readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        public RefreshTokenHandler()
        {
            // Uses the platform's native handler when the dependency service provides one.
            var nativeHandler = DependencyService.Get<IHttpMessageHandlerService>().GetNativeHttpMessageHandler() as HttpMessageHandler;
            if (nativeHandler is not null)
                InnerHandler = nativeHandler;

            AccessToken = LoginProvider.GetAccessToken();
        }

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Timing is keyed by URL and method and closed by LogRequest after the final response.
            PerformanceProfiler.Start(request.RequestUri?.ToString() + "-" + request.Method?.ToString());

            if (!request.Headers.Contains("ApplicationName"))
            {
                request.Headers.TryAddWithoutValidation("ApplicationName", EnvironmentManager.ApplicationName);
            }

            await CheckAccessToken();
            var response = await SendAsyncWithToken(AccessToken, request, cancellationToken);

            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                var isAuthHeaderExist = request.Headers.Any(c => c.Key == "Authorization");
                // A 401 on a request sent without a token is returned as-is; only requests that
                // carried a token get the single forced retry.
                if (isAuthHeaderExist)
                {
                    await CheckAccessToken(true);
                    response = await SendAsyncWithToken(AccessToken, request, cancellationToken);
                }
            }

            PerformanceProfiler.LogRequest(request.RequestUri?.ToString() + "-" + request.Method?.ToString(), response);

            return response;
        }

        private async Task CheckAccessToken(bool isForceRefresh = false)
        {
            try
            {
                var tokenBeforeWait = LoginProvider.GetAccessToken();
                await _lock.WaitAsync();

                // The token is read before waiting so a forced refresh can tell whether it has
                // already changed. If it has, another caller refreshed meanwhile and this call
                // returns without a second refresh; finally still releases the lock.
                if (isForceRefresh && tokenBeforeWait != LoginProvider.GetAccessToken())
                    return;

                if (isForceRefresh || LoginProvider.IsTokenExpired())
                {
                    var loginService = AppContainer.Instance.Resolve<ILoginService>();

                    var refreshTokenResponse = await loginService.RefreshToken();

                    if (refreshTokenResponse.Success && refreshTokenResponse.Data is not null)
                    {
                        await LoginProvider.SetToken(refreshTokenResponse.Data);
                    }
                    else
                    {
                        await LoginProvider.Logout();
                    }
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        private Task<HttpResponseMessage> SendAsyncWithToken(string token, HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // An empty token leaves whatever Authorization header the request already has.
            if (!string.IsNullOrEmpty(token))
            {
                request.TryAddHeader("Authorization", "Bearer " + token);
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
