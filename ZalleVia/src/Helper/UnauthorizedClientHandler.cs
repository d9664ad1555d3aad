/*
 * Message handler for the unauthorized client. It stamps ApplicationName when missing and times
 * each call with PerformanceProfiler, but unlike RefreshTokenHandler it adds no token and never
 * retries.
 */
using ZalleVia.DS;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    public class UnauthorizedClientHandler : DelegatingHandler
    {
        public UnauthorizedClientHandler()
        {
            var nativeHandler = DependencyService.Get<IHttpMessageHandlerService>().GetNativeHttpMessageHandler() as HttpMessageHandler;
            if (nativeHandler is not null)
                InnerHandler = nativeHandler;
        }

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            PerformanceProfiler.Start(request.RequestUri?.ToString() + "-" + request.Method?.ToString());

            // An ApplicationName already set on the request is kept.
            if (!request.Headers.Contains("ApplicationName"))
            {
                request.Headers.TryAddWithoutValidation("ApplicationName", EnvironmentManager.ApplicationName);
            }

            // The response, including any 401, is returned unchanged after the timing is logged.
            var response = await base.SendAsync(request, cancellationToken);

            PerformanceProfiler.LogRequest(request.RequestUri?.ToString() + "-" + request.Method?.ToString(), response);

            return response;
        }
    }
}
