/*
 * Carries a facility's external id and display name, as returned by the facilities endpoint.
 */
namespace ZalleVia.Modules.PoolValues.Models
{
    public class PoolFacilityDto
    {
        public string ExternalId { get; set; }

        public string Name { get; set; }
    }
}
