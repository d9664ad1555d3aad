/*
 * Holds an old and a new password as two plain settable strings.
 */
namespace ZalleVia.Modules.Settings
{
    public class PasswordDto
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
