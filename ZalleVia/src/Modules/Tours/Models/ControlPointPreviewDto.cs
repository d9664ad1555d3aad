/*
 * Holds a control point's id and name for a preview, and IsLastItem is kept out of JSON.
 */
using Newtonsoft.Json;

namespace ZalleVia.Modules.Tours.Models
{
    public class ControlPointPreviewDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }

        [JsonIgnore]
        public bool IsLastItem { get; set; }
    }
}
