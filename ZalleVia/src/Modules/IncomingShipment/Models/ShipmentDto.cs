/*
 * Describes one shipment row for a list, with its identifier, name, date, type and status, and
 * derives display values from the two enums. Each JSON-ignored getter switches on Status or Type
 * to pick a color, a localized text or an icon file name, and uses a default branch for members it
 * does not list. The values are computed on every read and are not serialized.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using ZalleVia.Globalization;
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;

namespace ZalleVia.Modules.IncomingShipment.Models
{
    public class ShipmentDto : BindableBase
    {
        public string ExternalId { get; set; }
        public string FullName { get; set; } 
        public DateTime Date { get; set; } 
        public ShipmentType Type { get; set; } 
        public ShipmentStatus Status { get; set; } 
        
        /// <summary>
        /// Delivered and Sent share one color, DeliveryWaiting and Pending share another, and any
        /// other status gets a third.
        /// </summary>
        [JsonIgnore]
        public Color StatusColor
        {
            get 
            {
                Color result;
                // Matches by enum member, so a ShipmentStatus member without a case here falls to
                // the default branch.
                switch (Status)
                {
                    case ShipmentStatus.Delivered:
                        result = Color.FromHex("#00B15F");
                        break;

                    case ShipmentStatus.DeliveryWaiting:
                        result = Color.FromHex("#FF9500");
                        break;

                    case ShipmentStatus.Sent:
                        result = Color.FromHex("#00B15F");
                        break;

                    case ShipmentStatus.Pending:
                        result = Color.FromHex("#FF9500");
                        break;

                    default:
                        result = Color.FromHex("#28ACE8");
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Any unlisted status falls back to the same text as DeliveryWaiting, and Pending takes
        /// its text from a FaultDto resource key.
        /// </summary>
        [JsonIgnore]
        public string StatusText
        {
            get 
            {
                string result;
                switch (Status)
                {
                    case ShipmentStatus.Delivered:
                        result = AppResources.ShipmentDto_TeslimEdildi;
                        break;

                    case ShipmentStatus.DeliveryWaiting:
                        result = AppResources.ShipmentDto_TeslimIcinBekliyor;
                        break;
                        
                    case ShipmentStatus.Sent:
                        result = AppResources.ShipmentDto_Gonderildi;
                        break;
                    case ShipmentStatus.Pending:
                        result = AppResources.FaultDto_Beklemede;
                        break;


                    default:
                        result = AppResources.ShipmentDto_TeslimIcinBekliyor;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Follows the same pairing as the colors: Delivered and Sent show the check icon,
        /// DeliveryWaiting and Pending show the circled clock, and any other status shows the plain
        /// clock icon.
        /// </summary>
        [JsonIgnore]
        public string StatusIcon
        {
            get { 
                string result;
                switch (Status)
                {
                    case ShipmentStatus.Delivered:
                        result = "CircleCheck.svg";
                        break;

                    case ShipmentStatus.DeliveryWaiting:
                        result = "CircleClockIcon.svg";
                        break;

                    case ShipmentStatus.Sent:
                        result = "CircleCheck.svg";
                        break;

                    case ShipmentStatus.Pending:
                        result = "CircleClockIcon.svg";
                        break;

                    default:
                        result = "clock.svg";
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Other and any unlisted type return the same localized text.
        /// </summary>
        [JsonIgnore]
        public string ShipmentTypeText
        {
            get {
                string result;
                switch (Type)
                {
                    case ShipmentType.Cargo:
                        result = AppResources.ShipmentDto_Kargo;
                        break;

                    case ShipmentType.Courier:
                        result = AppResources.ShipmentDto_Kurye;
                        break;

                    case ShipmentType.Post:
                        result = AppResources.ShipmentDto_Posta;
                        break;

                    case ShipmentType.Other:
                        result = AppResources.TicketExtensions_Diger;
                        break;

                    default:
                        result = AppResources.TicketExtensions_Diger;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Each listed type maps to an SVG file named after that type.
        /// </summary>
        [JsonIgnore]
        public string ShipmentTypeIcon
        {
            get { 
                string result;
                switch (Type)
                {
                    case ShipmentType.Cargo:
                        result = "Cargo.svg";
                        break;

                    case ShipmentType.Courier:
                        result = "Courier.svg";
                        break;

                    case ShipmentType.Post:
                        result = "Post.svg";
                        break;

                    case ShipmentType.Other:
                        result = "Other.svg";
                        break;

                    default:
                        result = AppResources.TicketExtensions_Diger;
                        break;
                }
                return result;
            }
        }

    }
}
