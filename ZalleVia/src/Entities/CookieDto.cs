/*
 * Groups a user name, phone number and token as plain strings.
 */
namespace ZalleVia.Entities
{
    public class CookieDto
    {
        public string UserName { get; set; }

        public string PhoneNumber { get; set; }

        public string Token { get; set; }
    }
}
