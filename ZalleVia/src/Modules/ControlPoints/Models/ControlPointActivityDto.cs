/*
 * Models one recorded activity at a control point as it is deserialized from JSON. Several wire
 * names are mapped onto differently named properties. Properties excluded from JSON turn the
 * Status and the optional texts and images into values ready for display. FillQuestionNumbers must
 * run after QuestionResponses is populated so that each response carries its position.
 */
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Modules.Tours.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlPoints.Models
{
    public class ControlPointActivityDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The JSON attributes map wire names such as EmployeeName, TourName and State onto these
        /// property names, so renaming a property here does not change the JSON it reads.
        /// </summary>
        [JsonProperty("EmployeeName")]
        public string PersonnelName { get; set; }

        [JsonProperty("TourName")]
        public string RouteName { get; set; }

        [JsonProperty("State")]
        public TourStatus Status { get; set; }

        public string ManagerDescription { get; set; }

        [JsonProperty("SecurityDescription")]
        public string PersonnelDescription { get; set; }

        /// <summary>
        /// Arrival and creation times arrive as preformatted strings from the *Str JSON fields and
        /// are shown without any parsing.
        /// </summary>
        [JsonProperty("ArrivalTimeStr")]
        public string ArrivalTime { get; set; }

        [JsonProperty("CreateTimeStr")]
        public string CreateTime { get; set; }

        public IList<ImageUrlItem> ImageUrls { get; set; }

        public IList<QuestionResponseDto> QuestionResponses { get; set; }

        [JsonIgnore]
        public bool HasManagerDescription => !string.IsNullOrEmpty(ManagerDescription);

        [JsonIgnore]
        public bool HasPersonnelDescription => !string.IsNullOrEmpty(PersonnelDescription);

        /// <summary>
        /// This is false when ImageUrls is null as well as when it is empty, so the view can bind
        /// to it without a separate null check.
        /// </summary>
        [JsonIgnore]
        public bool HasImages => ImageUrls != null && ImageUrls.Any();

        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                // Any status other than the four listed falls back to the same color as
                // InProgress.
                switch (Status)
                {
                    case TourStatus.Complete:
                        return Color.FromHex("#00B15F");
                    case TourStatus.NotComplete:
                        return Color.FromHex("#E42929");
                    case TourStatus.InProgress:
                        return Color.FromHex("#28ACE8");
                    case TourStatus.DelayedTour:
                        return Color.FromHex("#FF9500");
                    default:
                        return Color.FromHex("#28ACE8");
                }
            }
        }

        [JsonIgnore]
        public string StatusText
        {
            get
            {
                // Unlisted statuses fall back to the InProgress text, matching the fallback in
                // StatusColor.
                switch (Status)
                {
                    case TourStatus.Complete:
                        return AppResources.TourActivityDetailDto_Tamamlandi;
                    case TourStatus.NotComplete:
                        return AppResources.TourActivityDetailDto_Tamamlanmadi;
                    case TourStatus.InProgress:
                        return AppResources.TourActivityDetailDto_DevamEdiyor;
                    case TourStatus.DelayedTour:
                        return AppResources.TourActivityDetailDto_GecikmeliTur;
                    default:
                        return AppResources.TourActivityDetailDto_DevamEdiyor;
                }
            }
        }

        [JsonIgnore]
        public string StatusIcon
        {
            get
            {
                // Unlike the color and text fallbacks, an unlisted status gets its own clock.svg
                // icon rather than the InProgress icon.
                switch (Status)
                {
                    case TourStatus.Complete:
                        return "TourCheckIcon.svg";
                    case TourStatus.NotComplete:
                        return "TourWarningIcon.svg";
                    case TourStatus.InProgress:
                        return "TourTimeIcon.svg";
                    case TourStatus.DelayedTour:
                        return "TourClockIcon.svg";
                    default:
                        return "clock.svg";
                }
            }
        }

        /// <summary>
        /// Writes a 1-based position into each response in list order, overwriting any previous
        /// Index; for three responses the indexes become 1, 2 and 3. A null or empty list is left
        /// unchanged.
        /// </summary>
        public void FillQuestionNumbers()
        {
            if (QuestionResponses != null && QuestionResponses.Any())
            {
                for (int index = 1; index <= QuestionResponses.Count; index++)
                {
                    QuestionResponses[index - 1].Index = index;
                }
            }
        }
    }
}
