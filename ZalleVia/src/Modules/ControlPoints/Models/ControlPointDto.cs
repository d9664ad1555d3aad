/*
 * Represents a control point as a selectable list item with its NFC and QR read state and an
 * optional attached control list. Assigning ControlList sets HasControlList, and that setter in
 * turn sets the color and icon used for the control list button, so one assignment updates all
 * three bound values. StatusText and StatusColor show matched whenever either the NFC or the QR
 * state is Read. NFCTagDto carries the tag identifiers under their JSON wire names.
 */
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlPoints.Models
{
    public class ControlPointDto : BindableBase, ISelectable
    {
        public string ExternalId { get; set; }

        public string Name { get; set; }

        public NfcStatus NfcStatus { get; set; }

        public NfcStatus QrStatus { get; set; }

        private ControlListDetailDto _controlList;
        public ControlListDetailDto ControlList
        {
            get => _controlList;

            set
            {
                // The flag is set after SetProperty, so assigning null reverts the item to the
                // state with no control list.
                SetProperty(ref _controlList, value);
                HasControlList = _controlList != null;
            }
        }

        [JsonIgnore]
        public bool HasNfcMatch => NfcStatus == NfcStatus.Read;

        [JsonIgnore]
        public bool HasQrMatch => QrStatus == NfcStatus.Read;

        /// <summary>
        /// A point counts as matched if either its NFC or its QR state is Read; both need not be.
        /// </summary>
        [JsonIgnore]
        private bool HasMatch => HasNfcMatch || HasQrMatch;

        /// <summary>
        /// Bu metod ile özelleştirilmiş koşula göre eşleşme var mı döndürüyoruz.
        /// </summary>
        [JsonIgnore]
        public string StatusText => !HasMatch ? AppResources.ControlPointDto_Eslesmedi : AppResources.ControlPointDto_Eslesti;

        /// <summary>
        /// Bu metod ile özelleştirilmiş koşula göre yönelendirmenin renk döndürebiliriz.
        /// </summary>
        [JsonIgnore]
        public Color StatusColor => !HasMatch ? Color.FromHex("#8E8E93") : Color.FromHex("#00b15f");

        private bool _isSelected;

        /// <summary>
        /// Selection changes notify the view, which lets the select-all command refresh every row.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private bool _hasControlList;

        [JsonIgnore]
        public bool HasControlList
        {
            get => _hasControlList;

            set
            {
                SetProperty(ref _hasControlList, value);
                // These are assigned on every set, even when the value is unchanged, so they
                // always agree with HasControlList.
                ControlListColor = HasControlList ? Color.FromHex("#00B15F") : Color.FromHex("#28ACE8");
                ControlListIconSource = HasControlList ? "EditLineIcon.svg" : "ControlListPlusIcon.svg";
            }
        }

        private Color _controlListColor;

        [JsonIgnore]
        public Color ControlListColor
        {
            get => _controlListColor;
            set => SetProperty(ref _controlListColor, value);
        }

        private string _controlListIconSource;

        [JsonIgnore]
        public string ControlListIconSource
        {
            get => _controlListIconSource;
            set => SetProperty(ref _controlListIconSource, value);
        }
    }

    #region NFC

    /// <summary>
    /// The JSON fields Guid and NfcCode are read into Data and Signature.
    /// </summary>
    public class NFCTagDto
    {
        [JsonProperty("Guid")] public string Data { get; set; }
        [JsonProperty("NfcCode")] public string Signature { get; set; }
    }

    #endregion
}
