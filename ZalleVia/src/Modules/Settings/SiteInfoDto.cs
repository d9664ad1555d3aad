/*
 * Carries a site's name, phone, address, email and apartment count, the only numeric field.
 */
namespace ZalleVia.Modules.Settings
{
    public class SiteInfoDto
    {
        public string Name { get; set; }

        public int ApartmentCount { get; set; }

        public string PhoneNumber { get; set; }

        public string Address { get; set; }

        public string Email { get; set; }
    }
}
