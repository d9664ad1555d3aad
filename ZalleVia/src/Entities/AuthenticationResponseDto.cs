/*
 * Holds a token response read with Newtonsoft.Json from access_token, refresh_token, expires_in
 * and token_type. The JsonIgnore properties never come from or go to JSON, so they are filled in
 * outside serialisation.
 */
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class AuthenticationResponseDto
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("expires_in")]
        public int LifeTime { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonIgnore]
        public bool TwoFactorEnabled { get; set; }

        [JsonIgnore]
        public int? TwoFactorExpiration { get; set; }

        [JsonIgnore]
        public string Credential { get; set; }

        [JsonIgnore]
        public bool HasEmail { get; set; }
    }
}
