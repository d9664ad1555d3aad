/*
 * Tour list item read from JSON, with several JSON names mapped to different property names. The
 * status is turned into a colour, a localized text and an icon, and the start date gives a time
 * label and a grouping key. Each status switch has a default branch, so values with no case still
 * get a red colour, a "-" text and the warning icon.
 */
using System;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourDto
    {
        public string ExternalId { get; set; }
        [JsonProperty("EmployeeName")] public string PersonnelName { get; set; }
        [JsonProperty("TourName")] public string RouteName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Description { get; set; }
        [JsonProperty("State")] public TourStatus Status { get; set; }
        /// <summary>
        /// The JSON flag HasUnreadedPoint is stored here as HasMissingPoint.
        /// </summary>
        [JsonProperty("HasUnreadedPoint")] public bool HasMissingPoint { get; set; }

        [JsonIgnore]
        public string ArrivalTime => StartDate.ToString("HH:mm");

        [JsonIgnore]
        public string GroupDate => StartDate.Date == DateTime.Now.Date ? "Bugün" : StartDate.ToString("dd MMMM, dddd");

        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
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
                    // Statuses with no case here use the same red as NotComplete.
                    default:
                        return Color.FromHex("#E42929");
                }
            }
        }

        [JsonIgnore]
        public string StatusText
        {
            get
            {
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
                    // Statuses with no case here show "-" rather than a resource text.
                    default:
                        return "-";
                }
            }
        }

        [JsonIgnore]
        public string StatusIcon
        {
            get
            {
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
                    // Statuses with no case here share the NotComplete warning icon.
                    default:
                        return "TourWarningIcon.svg";
                }
            }
        }
    }
}
