/*
 * A list row for a vehicle: the serialized fields come from the service, and the JsonIgnore'd
 * computed properties turn IsActive and FullModelName into display values for binding.
 */
using System;
using Newtonsoft.Json;
using ZalleVia.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Modules.Vehicles.Models
{
    public class VehicleDto
    {
        public string ExternalId { get; set; }
        public string PlateNumber { get; set; }
        public string FullModelName { get; set; }
        public string OwnerName { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Picks one of two fixed hex colors by IsActive, rebuilding the color on every get.
        /// </summary>
        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                if (!IsActive)
                {
                    return Color.FromHex("#E42929");
                }
                return Color.FromHex("#00B15F");
            }
        }

        [JsonIgnore]
        public string StatusText
        {
            get
            {
                if (!IsActive)
                {
                    return AppResources.VehicleDto_Pasif;
                }
                return AppResources.VehicleDto_Aktif;
            }
        }

        /// <summary>
        /// Shows "-" when FullModelName is null or empty, so a row never displays a blank model.
        /// </summary>
        [JsonIgnore]
        public string ModelName
        {
            get
            {
                return String.IsNullOrEmpty(FullModelName) ? "-" : FullModelName;
            }
        }

        /// <summary>
        /// Inactive rows get a different text color from active ones, in step with StatusColor and
        /// StatusText.
        /// </summary>
        [JsonIgnore]
        public Color VehicleInfoTextColor
        {
            get
            {
                if (!IsActive)
                {
                    return Color.FromHex("#BFBFBF");
                }
                return Color.FromHex("#232323");
            }
        }
    }
}
