/*
 * PUT body for resetting a password: credential, received reset code and new password.
 */
namespace ZalleVia.Modules.Login
{
    public class ResetPasswordDto
    {
        public string Credential { get; set; }
        public string ResetCode { get; set; }
        public string NewPassword { get; set; }
    }
}
