/*
 * Holds an apartment's ApartmentName alongside its ExternalId, both plain strings.
 */
namespace ZalleVia.Modules.Persons.Models
{
    public class SearchApartmentDto
    {
        public string ExternalId { get; set; }

        public string ApartmentName { get; set; }
    }
}
