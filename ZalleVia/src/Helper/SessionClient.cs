/*
 * JSON model of one session entry, where the ApplicationName property binds to the browser field.
 */
using Newtonsoft.Json;
using System;

namespace ZalleVia.Helper
{
    public class SessionClient
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("browser")]
        public string ApplicationName { get; set; }

        [JsonProperty("operatingSystem")]
        public string OperatingSystem { get; set; }

        [JsonProperty("lastActivity")]
        public DateTime LastActivity { get; set; }
    }
}
