/*
 * Tour summary extended with its activity timeline, taken from the JSON TimeLine field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourDetailDto : TourDto
    {
        [JsonProperty("TimeLine")] public List<TourActivityDto> Activities { get; set; }
    }
}
