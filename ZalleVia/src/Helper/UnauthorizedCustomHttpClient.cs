/*
 * Process-wide HttpClient for calls without authorization, built once over an
 * UnauthorizedClientHandler; Instance caches the lazy value. Its constructor also raises the
 * global ServicePointManager connection limit to 50.
 */
using System;
using System.Net;
using System.Net.Http;

namespace ZalleVia.Helper
{
    public class UnauthorizedCustomHttpClient : HttpClient
    {
        private static UnauthorizedCustomHttpClient _instance;
        private static readonly Lazy<UnauthorizedCustomHttpClient> lazy = new(() => new UnauthorizedCustomHttpClient(new UnauthorizedClientHandler()));

        public static UnauthorizedCustomHttpClient Instance
        {
            get
            {
                return _instance ?? (_instance = lazy.Value);
            }
        }

        public UnauthorizedCustomHttpClient(HttpMessageHandler handler) : base(handler)
        {
            ServicePointManager.DefaultConnectionLimit = 50;
        }
    }
}
