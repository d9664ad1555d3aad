/*
 * Request body holding the credential that a reset code is sent to.
 */
namespace ZalleVia.Modules.Login
{
    public class RequestResetPasswordDto
    {
        public string Credential { get; set; }
    }
}
