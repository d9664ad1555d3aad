/*
 * Holds the editable detail of a single control point for binding and posting. The NFC and QR read
 * states raise change notifications, and the user-entered name lives in a validatable wrapper kept
 * separate from Name. The expected call order is FillInternalValues to load Name into the wrapper,
 * IsValid before saving, then FillPostValues to copy the edited value back into Name.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using Newtonsoft.Json;

namespace ZalleVia.Modules.ControlPoints.Models
{
    public class ControlPointDetailDto : BindableBase
    {
        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The NFC state goes through SetProperty, so bound views refresh when it changes, unlike
        /// the plain auto-properties above.
        /// </summary>
        private NfcStatus _nfcStatus;

        public NfcStatus NfcStatus
        {
            get => _nfcStatus;

            set => SetProperty(ref _nfcStatus, value);
        }

        private NfcStatus _qrStatus;

        /// <summary>
        /// QR status reuses the NfcStatus enum, so HasQrMatch also compares against NfcStatus.Read.
        /// </summary>
        public NfcStatus QrStatus
        {
            get => _qrStatus;
            set => SetProperty(ref _qrStatus, value);
        }

        [JsonProperty("Nfc")]
        public NFCTagDto NFCTag { get; set; }

        public string QrCode { get; set; }

        /// <summary>
        /// This is sent as the CreateControlPointControl integer flag rather than as a bool.
        /// </summary>
        [JsonProperty("CreateControlPointControl")]
        public int IsForceCreate { get; set; }

        [JsonIgnore]
        public bool HasNfcMatch => NfcStatus == NfcStatus.Read;

        [JsonIgnore]
        public bool HasQrMatch => QrStatus == NfcStatus.Read;

        [JsonIgnore]
        public ValidatableProperty<string> InternalName { get; set; }

        public ControlPointDetailDto()
        {
            InternalName = new ValidatableProperty<string>(false, false);
            // The single rule makes an empty or null name invalid and attaches the localized
            // "enter a point name" message.
            InternalName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.ControlPointDetailDto_NoktaAdiGirmelisiniz
            });
        }

        public bool IsValid()
        {
            InternalName.Validate();

            return InternalName.IsValid;
        }

        public void FillInternalValues()
        {
            InternalName.Value = Name;
        }

        /// <summary>
        /// Until this runs, edits made through InternalName are not reflected in the serialized
        /// Name.
        /// </summary>
        public void FillPostValues()
        {
            Name = InternalName.Value;
        }
    }
}
