/*
 * Holds a block's external id and a name read from JSON key BlockName.
 */
using Newtonsoft.Json;

namespace ZalleVia.Modules.Ticket
{
    public class BlockDto
    {
        public string ExternalId { get; set; }

        [JsonProperty("BlockName")]
        public string Name { get; set; }
    }
}
