/*
 * Provides one shared HTTP client for the process: the private constructor is reached only through
 * the lazy field, with a RefreshTokenHandler in the pipeline, and it raises the process-wide
 * ServicePointManager connection limit to 50 and calls AddHeaders.
 */
using System;
using System.Net;
using System.Net.Http;

namespace ZalleVia.Helper
{
    public class CustomHttpClient : HttpClient
    {
        private static readonly Lazy<CustomHttpClient> lazy =
            new Lazy<CustomHttpClient>(() => new CustomHttpClient(new RefreshTokenHandler()));

        private static CustomHttpClient _instance;

        public static CustomHttpClient Instance
        {
            get
            {
                return _instance ?? (_instance = lazy.Value);
            }
        }

        CustomHttpClient(HttpMessageHandler handler) : base(handler)
        {
            ServicePointManager.DefaultConnectionLimit = 50;
            this.AddHeaders();
        }
    }
}
