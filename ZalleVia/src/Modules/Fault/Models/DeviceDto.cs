/*
 * Describes one device in a list and derives display values from its NFC and QR tag flags: a
 * matched text, a color and an icon, all kept out of JSON.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Fault.Models
{
    public class DeviceDto
    {
        public int Id { get; set; }
        public int DeviceGroupId { get; set; }
        public string Name { get; set; }
        public bool HasNfcTag { get; set; }
        public bool HasQrTag { get; set; }

        [JsonIgnore]
        public bool HasMatch { get => HasNfcTag || HasQrTag; }
        [JsonIgnore]
        public string MatchedText { get => HasMatch ? "Eşleşti" : "Eşleşmedi"; }
        [JsonIgnore]
        public Color MatchedColor { get => HasMatch ? Color.FromHex("#00b15f") : Color.FromHex("#d9d9d9"); }
        [JsonIgnore]
        public string IconSource
        {
            get
            {
                if (HasNfcTag)
                {
                    return "Menu.NfcIcon.svg";
                }
                else if (HasQrTag)
                {
                    return "Menu.QrIcon.svg";
                }
                else
                {
                    return "Menu.EmptyMatchIcon.svg";
                }
            }
        }
    }
}
