/*
 * Defines the create payload for a tour route. Its control points refer to their control list only
 * by external id, as filled in by TourRouteDetailDto.ToPost.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.TourRoutes.Models
{
    public class TourRoutePostDto
    {
        public string Name { get; set; }
        public int Interval { get; set; }
        public List<ControlPointPostDto> ControlPoints { get; set; }
        public string Description { get; set; }
        public bool IsForceCamera { get; set; }
    }

    public class ControlPointPostDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string ControlListExternalId { get; set; }
    }
}
