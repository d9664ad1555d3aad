/*
 * Defines the update payload for a tour route. It adds the route's ExternalId and gives each
 * control point a nested control list object with id and name, as filled in by
 * TourRouteDetailDto.ToPut.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.TourRoutes.Models
{
    public class TourRoutePutDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public int Interval { get; set; }
        public List<ControlPointPutDto> ControlPoints { get; set; }
        public string Description { get; set; }
        public bool IsForceCamera { get; set; }
    }

    public class ControlPointPutDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public ControlList.Models.ControlListUpdateDto ControlList { get; set; }
    }

}
