// Stand-in for the Android head's native HTTP handler: sends the app's requests for the two
// back ends to the back-end replacement, whose address is the setting ZALLEVIA_BACKEND.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ZalleVia.Host
{
    public sealed class HostHttpHandler : DelegatingHandler
    {
        const string Domain = ".velledor.example";
        static int inFlight;
        public static string Backend = Environment.GetEnvironmentVariable("ZALLEVIA_BACKEND") ?? "http://127.0.0.1:5080";
        public static bool Idle => Volatile.Read(ref inFlight) == 0;

        public static HttpMessageHandler Create() => new HostHttpHandler { InnerHandler = new HttpClientHandler() };

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var uri = request.RequestUri;
            if (uri.Host.EndsWith(Domain, StringComparison.OrdinalIgnoreCase))
            {
                // "account.velledor.example/token" -> "<backend>/account/token"
                var api = uri.Host.Substring(0, uri.Host.Length - Domain.Length);
                request.RequestUri = new Uri(Backend.TrimEnd('/') + "/" + api + uri.PathAndQuery);
            }
            Interlocked.Increment(ref inFlight);
            try { return await base.SendAsync(request, cancellationToken); }
            finally { Interlocked.Decrement(ref inFlight); }
        }
    }
}
