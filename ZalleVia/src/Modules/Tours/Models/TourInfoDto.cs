using System;
using System.Collections.Generic;
using System.Linq;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Tours.Models
{
    /// <summary>
    /// Tour being carried out, holding its control points in an observable collection and deriving
    /// progress counts, an end time and a read state from them. ToPost converts the tour, its
    /// points, their questions and the answers into the nested TourPostDto tree used for
    /// submission.
    /// </summary>
    public class TourInfoDto : BindableBase
    {
        private MvvmHelpers.ObservableRangeCollection<ControlPointInfoDto> _controlPoints;

        public string ExternalId { get; set; }
        public string RouteExternalId { get; set; }
        public string Name { get; set; }
        public int Interval { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public bool IsForceCamera { get; set; }

        public MvvmHelpers.ObservableRangeCollection<ControlPointInfoDto> ControlPoints
        {
            get => _controlPoints;
            set => SetProperty(ref _controlPoints, value);
        }

        public List<SelectableKeyValueDto> Notes { get; set; }

        public string Note { get; set; }

        [JsonIgnore] public bool HasControlPoints => ControlPoints != null && ControlPoints.Any();
        [JsonIgnore] public int CompletedPointCount => ControlPoints?.Count(x => x.IsCompleted) ?? 0;
        /// <summary>
        /// Counts the same points as CompletedPointCount except those with status TourStart or
        /// TourPerson, so five points including one TourStart give a total of 4.
        /// </summary>
        [JsonIgnore] public int TotalPointCount => ControlPoints?.Where(x => x.Status != ControlPointStatus.TourStart && x.Status != ControlPointStatus.TourPerson).Count() ?? 0;
        [JsonIgnore] public bool HasDescription => !string.IsNullOrEmpty(Description);
        /// <summary>
        /// An empty or null list gives false, even though no point is NotSet.
        /// </summary>
        [JsonIgnore] public bool IsAllPointsRead => HasControlPoints && ControlPoints.All(x => x.Status != ControlPointStatus.NotSet);
        
        [JsonIgnore]
        public DateTime EndDate => StartTime.AddMinutes(Interval);

        public void UpdateControlPoint(ControlPointInfoDto controlPoint)
        {
            // The point is found by the element type's Equals; if nothing matches, the list stays
            // as it is. If ControlPoints is null, this line throws.
            var index = ControlPoints.IndexOf(controlPoint);
            if (index >= 0)
            {
                // Writing through the indexer replaces the item in place, so the observable
                // collection reports a replace instead of a remove and an add.
                ControlPoints[index] = controlPoint;
            }
        }

        public TourPostDto ToPost()
        {
            // Name, Interval and StartTime are not sent. Null point, question or answer
            // collections become null in the result. The outer Select has no ToList, so the point
            // list is built only when something enumerates it, reading the points as they are at
            // that moment.
            return new TourPostDto()
            {
                ExternalId = ExternalId,
                Note = Note,
                ControlPoints = ControlPoints?.Select(controlPoint => new ControlPointPostDto()
                {
                    ExternalId = controlPoint.ExternalId,
                    ArrivalTime = controlPoint.ArrivalDate,
                    Status = controlPoint.Status,
                    Note = controlPoint.Note,
                    ControlQuestions = controlPoint.ControlQuestions?.Select(question => new QuestionPostDto()
                    {
                        ExternalId = question.ExternalId,
                        Answers = question.Answers?.Select(answer => new AnswerPostDto()
                        {
                            ExternalId = answer.ExternalId,
                            IsSelected = answer.IsSelected
                        }).ToList()
                    }).ToList()
                })
            };
        }
    }
}
