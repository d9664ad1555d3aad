/*
 * Summarizes one pool-value record for the paged list screen. The JSON names "Date" and
 * "PoolValueStatus" map onto MeasurementDate and Status. StatusIcon turns the status into an icon
 * file name for display and is not serialized.
 */
using System;
using ZalleVia.Core.Base;
using Newtonsoft.Json;

namespace ZalleVia.Modules.PoolValues.Models
{
    public class PoolValueDto : BindableBase
    {
        public string ExternalId { get; set; }

        [JsonProperty("Date")]
        public DateTime MeasurementDate { get; set; }

        public string FacilityName { get; set; }

        public int MeasurementCount { get; set; }

        public string MeasurerName { get; set; }

        [JsonProperty("PoolValueStatus")]
        public PoolValueStatus Status { get; set; }

        [JsonIgnore]
        public string StatusIcon
        {
            get
            {
                // Safe and Danger get their own icons. Warning and any other value, including
                // unknown enum values, get the warning icon.
                switch (Status)
                {
                    case PoolValueStatus.Warning:
                        return "PoolWarningIcon.svg";
                    case PoolValueStatus.Safe:
                        return "PoolSafeIcon.svg";
                    case PoolValueStatus.Danger:
                        return "PoolDangerIcon.svg";
                    default:
                        return "PoolWarningIcon.svg";
                }
            }
        }
    }
}
