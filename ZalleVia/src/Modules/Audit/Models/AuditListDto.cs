/*
 * Row model for an audit list; it also derives a display color and a localized label from Result.
 */
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditListDto
    {
        public string ExternalId { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
        public string SupervisorName { get; set; }
        public AuditResultType Result { get; set; }

        /// <summary>
        /// Marked JsonIgnore, so it is computed only on the client. An unlisted Result gets the
        /// same color as Available.
        /// </summary>
        [JsonIgnore]
        public Color AuditResultColor
        {
            get
            {
                return Result switch
                {
                    AuditResultType.Available => Color.FromHex("#4cd964"),
                    AuditResultType.NotAvailable => Color.FromHex("#e42929"),
                    AuditResultType.ReCheck => Color.FromHex("#ff9500"),
                    AuditResultType.NotStarted => Color.FromHex("#00A5DF"),
                    _ => Color.FromHex("#4cd964"),
                };
            }
        }
        /// <summary>
        /// An unlisted Result yields an empty string, unlike the color, which falls back to the
        /// Available color.
        /// </summary>
        [JsonIgnore]
        public string AuditResultName
        {
            get
            {
                return Result switch
                {
                    AuditResultType.Available => AppResources.AuditListDto_Uygun,
                    AuditResultType.NotAvailable => AppResources.AuditListDto_UygunDegil,
                    AuditResultType.ReCheck => AppResources.AuditListDto_YenidenDenetlenecek,
                    AuditResultType.NotStarted => AppResources.AuditListDto_DenetimBaslamadi,
                    _ => "",
                };
            }
        }
    }
}
