/*
 * Carries a token request. Newtonsoft.Json writes it under the snake_case names grant_type,
 * username, password and refresh_token.
 */
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class AuthenticationRequestDto
    {
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        [JsonProperty("username")]
        public string UserName { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
