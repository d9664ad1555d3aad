/*
 * Row model for the visitor list. The server fields are deserialized, and the JsonIgnore
 * properties turn them into display values for the row: apartment text, status colour and
 * localized status text.
 */
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using Xamarin.Forms;
using System;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Visitors.Models
{
    /// <summary>
    /// Model describing a visitor to be listed
    /// </summary>
    public class VisitorDto
    {
        #region Props
        public string ExternalId { get; set; }
        public string FullName { get; set; }
        public string ApartmentName { get; set; }
        public VisitorStatus Status { get; set; }
        public DateTime? Date { get; set; }
        #endregion

        #region CustomProps
        [JsonIgnore]
        public string ApartmentDisplayText
        {
            get
            {
                // A null or empty apartment name is shown as a dash, so the cell is never blank.
                if (!string.IsNullOrEmpty(ApartmentName))
                {
                    return ApartmentName;
                }

                return "-";
            }
        }

        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                // Any status other than Active or Waiting, including values not listed here, gets
                // the same grey as Exited.
                switch (Status)
                {
                    case VisitorStatus.Active: return Color.FromHex("4CAF50");
                    case VisitorStatus.Waiting: return Color.FromHex("ff9500");
                    case VisitorStatus.Exited: return Color.FromHex("a9a9a9");
                    default: return Color.FromHex("a9a9a9");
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
                    case VisitorStatus.Active: return AppResources.VisitorDto_GirisYapti;
                    case VisitorStatus.Waiting: return AppResources.VisitorDto_GirisBekleniyor;
                    case VisitorStatus.Exited: return AppResources.VisitorDto_CikisYapti;
                    // A status without a localized text shows a dash, which matches the apartment
                    // fallback.
                    default: return "-";
                }
            }
        }

        #endregion
        #region Ctors
        public VisitorDto()
        {

        }
        #endregion
    }
}
