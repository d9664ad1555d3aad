/*
 * Holds one reservation as received from the service, plus display-only values derived from it: a
 * formatted date range, a description with a placeholder, an image URL with a default, and a color
 * per status. The derived properties carry JsonIgnore, so they are not serialized.
 */
using System;
using ZalleVia.Helper;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationDto
    {
        public string ExternalId { get; set; }

        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public string Description { get; set; }

        public string StatusText { get; set; }

        public ReservationStatusType Status { get; set; }

        public int FacilityCapacity { get; set; }

        public string UserApartmentName { get; set; }

        public string UserFullName { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public decimal Fee { get; set; }

        /// <summary>
        /// Applies when the source gives no currency; a value set during deserialization replaces
        /// it.
        /// </summary>
        public string Currency { get; set; } = "TL";

        [JsonIgnore]
        public string DateRange
        {
            get
            {
                var result = "";

                var startDate = StartDate.ToString("dd MMM yyyy HH:mm");
                var endDate = EndDate.ToString("dd MMM yyyy HH:mm");

                // A span crossing days shows both full stamps on separate lines; a same-day span
                // such as 10:00 to 12:30 shows the full start stamp followed by " - 12:30".
                if (StartDate.Date != EndDate.Date)
                    result = $"{startDate}\n{endDate}";
                else
                {
                    // Same format as startDate above; only the end's time is appended after it.
                    var sameDayEndDate = StartDate.ToString("dd MMM yyyy HH:mm");
                    var sameDayLeftDateEndText = EndDate.ToString("HH:mm");

                    result = $"{sameDayEndDate} - {sameDayLeftDateEndText}";
                }

                return result;
            }
        }

        [JsonIgnore]
        public string MobileDescription
        {
            get
            {
                // Null or empty descriptions display as "-".
                if (!string.IsNullOrEmpty(Description))
                    return Description;

                return "-";
            }
        }

        [JsonIgnore]
        public string MobileImageUrl
        {
            get
            {
                // DefaultImages makes the choice between ImageUrl and a default image.
                return DefaultImages.DefaultFacilityImageOrCurrent(ImageUrl);
            }
        }

        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                Color color;

                // Pending, Completed and Rejected each get their own color; any other status falls
                // back to a shared default.
                switch (Status)
                {
                    case ReservationStatusType.Pending:
                        color = Color.FromHex("#ff9500");
                        break;
                    case ReservationStatusType.Completed:
                        color = Color.FromHex("#4cd964");
                        break;
                    case ReservationStatusType.Rejected:
                        color = Color.FromHex("#fb3a2f");
                        break;
                    default:
                        color = Color.FromHex("#848484");
                        break;
                }

                return color;
            }
        }
    }
}
