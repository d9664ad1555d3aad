/*
 * Request body pairing a credential with the code the user entered and a verification guid.
 */
namespace ZalleVia.Modules.Login
{
    public class VerificationCodeVerifyDto
    {
        public string Credential { get; set; }
        public string VerificationCode { get; set; }
        public string VerificationGuid { get; set; }
    }

}
