/*
 * Route preview with its control points in an observable collection, plus a point count and a
 * description check for display.
 */
using ZalleVia.Core.Base;
using MvvmHelpers;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourRoutePreviewDto : BindableBase
    {
        private ObservableRangeCollection<ControlPointPreviewDto> _controlPoints;

        public string ExternalId { get; set; }
        public string Name { get; set; }
        public int Interval { get; set; }
        public string Description { get; set; }

        public ObservableRangeCollection<ControlPointPreviewDto> ControlPoints
        {
            get => _controlPoints;
            set => SetProperty(ref _controlPoints, value);
        }

        /// <summary>
        /// A null collection counts as 0 points.
        /// </summary>
        [JsonIgnore] public int ControlPointsCount => ControlPoints?.Count ?? 0;
        /// <summary>
        /// Text made only of whitespace counts as no description.
        /// </summary>
        [JsonIgnore] public bool HasDescription => !string.IsNullOrWhiteSpace(Description);
    }
}
