/*
 * Represents one fault row in a list. Only ExternalId, DeviceName, Subject, Status and Priority
 * come from JSON. Every other property is marked JsonIgnore and is computed on each read by the
 * private switch helpers. Status drives the label, color, icon and IsCompleted, and Priority
 * drives its own label and color. Changing Status or Priority after binding changes these results,
 * but the class raises no change notifications.
 */
namespace ZalleVia.Modules.Fault.Models
{
    using ZalleVia.Core.Base;
    using ZalleVia.Globalization;
    using Newtonsoft.Json;

    public class FaultDto
    {
        #region Properties

        public string ExternalId { get; set; }
        public string DeviceName { get; set; }
        public string Subject { get; set; }
        public FaultStatus Status { get; set; }
        public FaultPriority Priority { get; set; }

        /// <summary>
        /// Recomputed on every read from the current Status, so it needs no backing field.
        /// </summary>
        [JsonIgnore]
        public string StatusName => GetFaultStatusName(Status);
        [JsonIgnore]
        public Xamarin.Forms.Color StatusColor => GetFaultStatusColor(Status);
        [JsonIgnore]
        public string IconName => GetIconName(Status);
        [JsonIgnore]
        public string PriorityName => GetPriorityName(Priority);
        [JsonIgnore]
        public Xamarin.Forms.Color PriorityColor => GetPriorityColor(Priority);
        [JsonIgnore]
        public bool IsCompleted => Status == FaultStatus.Completed;

        #endregion

        #region Functions
        /// <summary>
        /// Maps each of the six known statuses to a localized label; any other value returns an
        /// empty string.
        /// </summary>
        string GetFaultStatusName(FaultStatus status)
        {
            switch (status)
            {
                case FaultStatus.Forwarded:
                    return AppResources.FaultDto_Iletildi;
                case FaultStatus.Pending:
                    return AppResources.FaultDto_Beklemede;
                case FaultStatus.Reviewed:
                    return AppResources.FaultDto_Incelendi;
                case FaultStatus.Continues:
                    // Continues and Completed reuse resource keys from TourActivityDetailDto
                    // rather than FaultDto keys.
                    return AppResources.TourActivityDetailDto_DevamEdiyor;
                case FaultStatus.Completed:
                    return AppResources.TourActivityDetailDto_Tamamlandi;
                case FaultStatus.ReplacementRequired:
                    return AppResources.FaultDto_ParcaDegisimiGerekli;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Several statuses share colors. Forwarded, Reviewed and Completed return one value.
        /// Pending, Continues and any unknown status return another. ReplacementRequired has its
        /// own color.
        /// </summary>
        Xamarin.Forms.Color GetFaultStatusColor(FaultStatus status)
        {
            switch (status)
            {
                case FaultStatus.Forwarded:
                    return Xamarin.Forms.Color.FromHex("#4cd964");
                case FaultStatus.Pending:
                    return Xamarin.Forms.Color.FromHex("#ff9500");
                case FaultStatus.Reviewed:
                    return Xamarin.Forms.Color.FromHex("#4cd964");
                case FaultStatus.Continues:
                    return Xamarin.Forms.Color.FromHex("#ff9500");
                case FaultStatus.Completed:
                    return Xamarin.Forms.Color.FromHex("#4cd964");
                case FaultStatus.ReplacementRequired:
                    return Xamarin.Forms.Color.FromHex("#fb3a2f");
                default:
                    return Xamarin.Forms.Color.FromHex("#ff9500");
            }
        }

        /// <summary>
        /// Returns an SVG file name that follows the same grouping as the color mapping, except
        /// that unknown statuses get an empty name instead of the Pending icon.
        /// </summary>
        string GetIconName(FaultStatus status)
        {
            switch (status)
            {
                case FaultStatus.Forwarded:
                    return "check.svg";
                case FaultStatus.Pending:
                    return "clock.svg";
                case FaultStatus.Reviewed:
                    return "check.svg";
                case FaultStatus.Continues:
                    return "clock.svg";
                case FaultStatus.Completed:
                    return "check.svg";
                case FaultStatus.ReplacementRequired:
                    return "warning.svg";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps the four known priorities to localized labels; any other value returns an empty
        /// string.
        /// </summary>
        string GetPriorityName(FaultPriority priority)
        {
            switch (priority)
            {
                case FaultPriority.Low:
                    return AppResources.FaultDto_DusukOncelikli;
                case FaultPriority.Normal:
                    return AppResources.FaultDto_Oncelikli;
                case FaultPriority.High:
                    return AppResources.FaultDto_YuksekOncelikli;
                case FaultPriority.Critical:
                    return AppResources.FaultDto_Kritik;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Each known priority has its own color; unknown values fall back to the same color as
        /// Normal.
        /// </summary>
        Xamarin.Forms.Color GetPriorityColor(FaultPriority priority)
        {
            switch (priority)
            {
                case FaultPriority.Low:
                    return Xamarin.Forms.Color.FromHex("#17affd");
                case FaultPriority.Normal:
                    return Xamarin.Forms.Color.FromHex("#06a87c");
                case FaultPriority.High:
                    return Xamarin.Forms.Color.FromHex("#ff852c");
                case FaultPriority.Critical:
                    return Xamarin.Forms.Color.FromHex("#fb3a2f");
                default:
                    return Xamarin.Forms.Color.FromHex("#06a87c");
            }
        }
        #endregion
    }
}
