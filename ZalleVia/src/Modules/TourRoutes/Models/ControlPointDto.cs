/*
 * Carries one control point's external id, name and optional control list, plus a client-only flag
 * that is kept out of JSON.
 */
using ZalleVia.Modules.ControlList.Models;
using Newtonsoft.Json;

namespace ZalleVia.Modules.TourRoutes.Models
{
    public class ControlPointDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public ControlListDetailDto ControlList { get; set; }

        [JsonIgnore]
        public bool IsLastItem { get; set; }
    }
}
