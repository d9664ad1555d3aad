/*
 * Serializes only Credential and the enum's integer value under the name CredentialType. The other
 * properties are ignored by JSON and only carry data to the verification page.
 */
using Newtonsoft.Json;

namespace ZalleVia.Modules.Login
{
    public class VerificationCodeRequestDto
    {
        public string Credential { get; set; }
        [JsonProperty("CredentialType")]
        public int CredentialTypeId => (int)CredentialType;

        [JsonIgnore]
        public CredentialType CredentialType { get; set; }
        [JsonIgnore]
        public bool CanVerifyWithEmail { get; set; }
        
        [JsonIgnore]
        public int? TwoFactorExpiration { get; set; }
    }
}
