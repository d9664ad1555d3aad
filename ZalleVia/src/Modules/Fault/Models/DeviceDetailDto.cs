/*
 * Holds a device's details for editing and posting. The required fields are mirrored in
 * ValidatableProperty wrappers that are left out of JSON. Setting DeviceGroup, Status or Personel
 * raises a change notification and copies the chosen item's Id, or 0 for null, into the matching
 * wrapper. A caller adds the rules with AddValidations and copies loaded values in with
 * FillInternalValues. After editing, FillPostValues copies the serial and device name back before
 * the object is sent.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.Fault.Models
{
    public class DeviceDetailDto : BindableBase
    {
        /// <summary>
        /// Backing fields for the three selections, whose setters also keep the Internal id
        /// wrappers in step.
        /// </summary>
        private KeyValueDto _deviceGroup;
        private KeyValueDto _status;
        private KeyValueDto _personel;
        public int Id { get; set; }
        public bool HasNfcTag { get; set; }
        public bool HasQrTag { get; set; }
        public string Serial { get; set; }
        public string Device { get; set; }
        public string Model { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public string Guid { get; set; }
        public string Brand { get; set; }
        public KeyValueDto BrandDetail { get; set; }
        public KeyValueDto Type { get; set; }
        public KeyValueDto DeviceGroup
        {
            get { return _deviceGroup; }
            set
            {
                _deviceGroup = value;
                OnPropertyChanged(nameof(DeviceGroup));
                // The wrapper already exists here because property initializers run before any
                // setter, including during JSON deserialization; a null selection is stored as 0.
                InternalDeviceGroupId.Value = value == null ? 0 : value.Id;
            }
        }
        public KeyValueDto Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
                InternalStatusId.Value = value == null ? 0 : value.Id;
            }
        }
        public KeyValueDto Personel
        {
            get { return _personel; }
            set
            {
                _personel = value;
                OnPropertyChanged(nameof(Personel));
                InternalPersonelId.Value = value == null ? 0 : value.Id;
            }
        }
        public NfcTagDto NfcQrInformation { get; set; }
        public IList<ImageUrlItem> ImageUrls { get; set; } = new List<ImageUrlItem>();
        public IList<ImageItem> ImageBytes { get; set; } = new List<ImageItem>();

        #region Internals
        [JsonIgnore]
        public ValidatableProperty<string> InternalSerial { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore]
        public ValidatableProperty<string> InternalDevice { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore]
        public ValidatableProperty<int> InternalDeviceGroupId { get; set; } = new ValidatableProperty<int>();
        [JsonIgnore]
        public ValidatableProperty<int> InternalStatusId { get; set; } = new ValidatableProperty<int>();
        [JsonIgnore]
        public ValidatableProperty<int> InternalPersonelId { get; set; } = new ValidatableProperty<int>();

        /// <summary>
        /// Attaches the required-value rules: non-empty text for serial and device name, and
        /// non-zero ids for the three selections.
        /// </summary>
        public void AddValidations()
        {
            InternalSerial.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Seri no girmelisiniz." });

            InternalDevice.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Cihaz adı girmelisiniz." });

            InternalDeviceGroupId.Validations.Add(new IsNotZeroRule<int>() { ValidationMessage = "Cihaz grubu seçmelisiniz." });

            InternalStatusId.Validations.Add(new IsNotZeroRule<int>() { ValidationMessage = "Cihaz durumu seçmelisiniz." });

            InternalPersonelId.Validations.Add(new IsNotZeroRule<int>() { ValidationMessage = "Sorumlu kişi seçmelisiniz." });
        }
        /// <summary>
        /// DeviceGroup, Status and Personel must be non-null here, because their Id is read
        /// directly, unlike the setters, which map null to 0.
        /// </summary>
        public void FillInternalValues()
        {
            InternalSerial.Value = Serial;
            InternalDevice.Value = Device;
            InternalDeviceGroupId.Value = DeviceGroup.Id;
            InternalStatusId.Value = Status.Id;
            InternalPersonelId.Value = Personel.Id;
        }

        /// <summary>
        /// Only serial and device name flow back. The three id wrappers are written by the
        /// selection setters and are never copied back into them.
        /// </summary>
        public void FillPostValues()
        {
            Serial = InternalSerial.Value;
            Device = InternalDevice.Value;
        }
        #endregion Internals

        /// <summary>
        /// True when either tag flag is set; excluded from JSON because it is derived.
        /// </summary>
        [JsonIgnore]
        public bool HasMatch { get => HasNfcTag || HasQrTag; }
    }
}
