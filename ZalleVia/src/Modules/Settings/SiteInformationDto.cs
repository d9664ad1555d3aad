/*
 * Bundles the site, corporate and subscriber detail objects into one object, one property each.
 */
namespace ZalleVia.Modules.Settings
{
    public class SiteInformationDto
    {
        public SiteInfoDto SiteInfoDto { get; set; }

        public CorporateInformationDto CorporateInformationDto { get; set; }

        public SubscriberInfoDto SubscriberInfoDto { get; set; }
    }
}
