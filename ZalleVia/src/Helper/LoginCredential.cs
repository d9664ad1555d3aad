/*
 * Holds an email and password as plain settable strings.
 */
namespace ZalleVia.Helper
{
    public class LoginCredential
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
