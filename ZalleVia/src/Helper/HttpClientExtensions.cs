/*
 * Extension helpers that keep default request headers in step on the app's HTTP clients, plus two
 * diagnostics. Every client-side add goes through TryAddHeader. TryAddHeader first removes the key
 * from both the given client and the UnauthorizedCustomHttpClient singleton, then writes the new
 * value to both, except Authorization, which only the given client receives. Removals reach both
 * clients the same way. AddHeaders sets the app identity, token and site headers in one call.
 * CheckLocalNetwork probes a fixed endpoint, and ToCurl renders a request as curl command text for
 * logging.
 */
using ZalleVia.Modules.Login;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    public static class HttpClientExtensions
    {
        public static void AddHeaders(this HttpClient client)
        {
            client.TryAddHeader("ApplicationName", EnvironmentManager.ApplicationName);
            client.TryAddHeader("ApplicationVersion", EnvironmentManager.ApplicationVersion);
            client.TryAddHeader("Platform", Device.RuntimePlatform);
            client.AddTokenToHeader();
            client.AddSiteIdToHeader();
        }

        /// <summary>
        /// With no token passed, the stored one is used. If that is empty too, the Authorization
        /// header ends up removed, because TryAddHeader only removes on an empty value.
        /// </summary>
        public static void AddTokenToHeader(this HttpClient client, string accessToken = null)
        {
            if (string.IsNullOrEmpty(accessToken))
                accessToken = LoginProvider.GetAccessToken();

            string authValue = !string.IsNullOrEmpty(accessToken) ? "Bearer " + accessToken : string.Empty;
            client.TryAddHeader("Authorization", authValue);
        }

        public static void AddSiteIdToHeader(this HttpClient client, int siteId = -1)
        {
            // A positive argument wins; otherwise the stored site id is used. E.g.
            // AddSiteIdToHeader() with a stored id of 0 gives 0, so SiteId is removed rather than
            // sent as 0.
            int currentSiteId = siteId > 0 ? siteId : LoginProvider.GetCurrentSiteId();
            if (currentSiteId > 0)
            {
                client.TryAddHeader("SiteId", currentSiteId.ToString());
            }
            else
            {
                client.TryRemoveHeader("SiteId");
            }
        }

        public static void AddCultureCodeToHeader(this HttpClient client, string cultureCode)
        {
            // The same culture code goes out under two header names.
            client.TryAddHeader("CultureCode", cultureCode);
            client.TryAddHeader("Language", cultureCode);
        }

        public static void AddTwoFactorKeyToHeader(this HttpClient client, string twoFactorValue)
        {
            client.TryAddHeader("two-step-verification-code", twoFactorValue);
        }

        public static void RemoveTwoFactorKeyToHeader(this HttpClient client)
        {
            client.TryRemoveHeader("two-step-verification-code");
        }

        /// <summary>
        /// Replace semantics: the old value is dropped first, so a key never holds two values. A
        /// null or empty value leaves the key removed from both clients.
        /// </summary>
        public static void TryAddHeader(this HttpClient client, string key, string value)
        {
            client.TryRemoveHeader(key);

            if (!string.IsNullOrEmpty(value))
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation(key, value);
                // The bearer token stays off the unauthorized client; every other header is
                // mirrored to it.
                if (key != "Authorization")
                {
                    UnauthorizedCustomHttpClient.Instance.DefaultRequestHeaders.TryAddWithoutValidation(key, value);
                }
            }
        }

        /// <summary>
        /// Clears the key on both the given client and the unauthorized singleton, Authorization
        /// included.
        /// </summary>
        public static void TryRemoveHeader(this HttpClient client, string key)
        {
            if (client.DefaultRequestHeaders.Contains(key))
            {
                client.DefaultRequestHeaders.Remove(key);
            }
            if (UnauthorizedCustomHttpClient.Instance.DefaultRequestHeaders.Contains(key))
            {
                UnauthorizedCustomHttpClient.Instance.DefaultRequestHeaders.Remove(key);
            }
        }

        public static void RemoveHeaders(this HttpClient client)
        {
            client.TryRemoveHeader("SiteId");
            client.TryRemoveHeader("Authorization");
        }

        /// <summary>
        /// Request-level replace: it has no empty-value check and touches only this one request.
        /// </summary>
        public static void TryAddHeader(this HttpRequestMessage request, string key, string value)
        {
            if (request.Headers.Contains(key))
            {
                request.Headers.Remove(key);
            }
            request.Headers.TryAddWithoutValidation(key, value);
        }

        /// <summary>
        /// Returns true only when a GET to the fixed endpoint answers with a success status within
        /// three seconds. A timeout, any other exception or a non-success status gives false, and
        /// the client is disposed on every path.
        /// </summary>
        public static async Task<bool> CheckLocalNetwork()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    client.Timeout = TimeSpan.FromSeconds(3);
                    var result = await client.GetAsync(new Uri("https://alpha.service.example/"));
                    if (result.IsSuccessStatusCode)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                return false;
            }
        }

        public static async Task<string> ToCurl(this HttpRequestMessage requestMessage)
        {
            var curlBuilder = new StringBuilder();
            // Each emitted line ends with a backslash and newline so the text reads as one shell
            // command across lines.
            curlBuilder.Append($"curl --location --request {requestMessage.Method} '{requestMessage.RequestUri}' \\" + Environment.NewLine);

            foreach (var header in requestMessage.Headers)
            {
                curlBuilder.Append($"--header '{header.Key}:  {header.Value.FirstOrDefault()}' \\" + Environment.NewLine);
            }

            if (requestMessage.Content is not null)
            {
                foreach (var header in requestMessage.Content.Headers)
                {
                    // Content-Length is left out so the command does not carry a fixed length.
                    if (header.Key != "Content-Length")
                        curlBuilder.Append($"--header '{header.Key}: {header.Value.FirstOrDefault()}' \\" + Environment.NewLine);
                }

                try
                {
                    if (requestMessage.Content is MultipartFormDataContent multipartFormDataContent)
                    {
                        // String parts become --form name="value", with empty values skipped;
                        // stream parts show only their file name, not their bytes.
                        foreach (var httpContent in multipartFormDataContent)
                        {
                            if (httpContent is StringContent stringContent)
                            {
                                var stream = await stringContent.ReadAsStringAsync();
                                if (!string.IsNullOrEmpty(stream))
                                {
                                    curlBuilder.Append($"--form '{stringContent.Headers.ContentDisposition.Name}=\"{stream}\"' \\" + Environment.NewLine);
                                }
                            }
                            else if (httpContent is StreamContent streamContent)
                            {
                                curlBuilder.Append($"--form '{streamContent.Headers.ContentDisposition.Name}=\"{streamContent.Headers.ContentDisposition.FileName}\"' \\" + Environment.NewLine);
                            }
                        }
                    }
                    else
                    {
                        // Any other body is read as text and appended as --data-raw, with no
                        // trailing backslash since it is the last piece.
                        var stream = await requestMessage.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(stream))
                        {
                            curlBuilder.Append($"--data-raw '{stream}'");
                        }
                    }
                }
                catch (Exception Exc)
                {
                    // A failure while reading content is printed, and the text built so far is
                    // still returned.
                    Console.WriteLine(Exc);
                }
            }

            return curlBuilder.ToString();
        }
    }
}
