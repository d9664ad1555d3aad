/*
 * Lightweight device row for lists that derives its match label, colour and icon from the two tag
 * flags. None of the derived values is serialized.
 */
using ZalleVia.Globalization;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Devices
{
    public class DeviceDto
    {
        public string ExternalId { get; set; }
        public string DeviceGroupExternalId { get; set; }
        public string Name { get; set; }
        public bool HasNfcTag { get; set; }
        public bool HasQrTag { get; set; }
        [JsonIgnore]
        public bool HasMatch => HasNfcTag || HasQrTag;
        [JsonIgnore]
        public string MatchedText => HasMatch ? AppResources.ControlPointDto_Eslesti : AppResources.ControlPointDto_Eslesmedi;
        [JsonIgnore]
        public Color MatchedColor => HasMatch ? Color.FromHex("#00b15f") : Color.FromHex("#d9d9d9");
        /// <summary>
        /// NFC takes precedence, so a device with both tags shows the NFC icon. A device with
        /// neither shows the empty-match icon.
        /// </summary>
        [JsonIgnore]
        public string IconSource => HasNfcTag ? "Menu.NfcIcon.svg" : HasQrTag ? "Menu.QrIcon.svg" : "Menu.EmptyMatchIcon.svg";
    }
}
