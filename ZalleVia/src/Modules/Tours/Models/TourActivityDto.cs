/*
 * One timeline entry of a tour, read from JSON, with display values derived from its NFC status:
 * arrival text, text colour, icon, completion colour and whether the entry can open a detail view.
 * IsLastItem is excluded from JSON, so it stays false unless code assigns it.
 */
using System;
using ZalleVia.Modules.ControlPoints.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourActivityDto
    {
        public string ExternalId { get; set; }
        public NfcStatus Status { get; set; }

        [JsonProperty("ArrivalTime")] public DateTime? ArrivalDate { get; set; }
        /// <summary>
        /// The JSON field ControlPointStates is stored under the name Description.
        /// </summary>
        [JsonProperty("ControlPointStates")] public string Description { get; set; }

        [JsonIgnore]
        public string ArrivalTime => ArrivalDate == null ? "-" : ArrivalDate?.ToString("HH:mm");
        
        [JsonIgnore]
        public Color StatusTextColor
        {
            get
            {
                // Statuses with no case below, such as Read and TourStart, keep this dark colour;
                // NotSet turns orange, and Unread and NotComplete turn red.
                var textColor = "#232323";
                
                switch (Status)
                {
                    case NfcStatus.NotSet:
                        textColor = "#FF9500";
                        break;
                    case NfcStatus.Unread:
                        textColor = "#E42929";
                        break;
                    case NfcStatus.NotComplete:
                        textColor = "#E42929";
                        break;
                }

                return Color.FromHex(textColor);
            }
        }

        [JsonIgnore] public bool IsLastItem { get; set; }
        /// <summary>
        /// Only Read and Unread entries open a detail view; NotSet, NotComplete and TourStart do
        /// not.
        /// </summary>
        [JsonIgnore] public bool CanNavigateToDetail => Status == NfcStatus.Read || Status == NfcStatus.Unread;

        [JsonIgnore]
        public string StatusIcon
        {
            get
            {
                // Any status with no case below keeps the read icon, so Read, TourStart and
                // unlisted values all show it.
                var icon = "TimeLineNfcReadIcon.svg";

                switch (Status)
                {
                    case NfcStatus.Read:
                        icon = "TimeLineNfcReadIcon.svg";
                        break;
                    case NfcStatus.Unread:
                        icon = "TimeLineNfcUnreadIcon.svg";
                        break;
                    case NfcStatus.NotSet:
                        icon = "TimeLineNfcFailedReadIcon.svg";
                        break;
                    case NfcStatus.NotComplete:
                        icon = "TimeLineNfcUnreadIcon.svg";
                        break;
                    case NfcStatus.TourStart:
                        icon = "TimeLineNfcReadIcon.svg";
                        break;
                }

                return icon;
            }
        }
        
        /// <summary>
        /// Red only for NotComplete; every other status, including NotSet, gives green.
        /// </summary>
        public Color TourCompleteStatusColor =>
            Status == NfcStatus.NotComplete ? Color.FromHex("#E42929") : Color.FromHex("#00B15F");
    }
}
