/*
 * Holds one device's details for viewing and for create or update, and converts them to a
 * DeviceCreateDto for posting. Brand, Type, DeviceGroup, Status and Personnel are selected lookup
 * entries, and each raises change notification through SetProperty. The DeviceGroup, Status and
 * Personnel setters also write their id into a matching ValidatableProperty wrapper, so those
 * three wrappers follow the selections. FillInternalValues loads all five wrappers from the plain
 * fields, IsValid runs their rules, and FillPostValues copies the edited serial number and name
 * back before ToPost.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Fault.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.Devices
{
    public class DeviceDetailDto : BindableBase
    {
        public string ExternalId { get; set; }
        public string SerialNumber { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Location { get; set; }
        public bool HasNfcTag { get; set; }
        public bool HasQrTag { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public NfcTagDto TagInfo { get; set; }
        /// <summary>
        /// Marked to be left out of multipart form content; ToPost sends only ImageBytes.
        /// </summary>
        [MultipartIgnore]
        public IList<ImageUrlItem> ImageUrls { get; set; }
        public IList<ImageItem> ImageBytes { get; set; }

        KeyValueDto _brand;
        public KeyValueDto Brand
        {
            get { return _brand; }
            set { SetProperty(ref _brand, value); }
        }

        KeyValueDto _type;
        public KeyValueDto Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        KeyValueDto _deviceGroup;
        public KeyValueDto DeviceGroup
        {
            get { return _deviceGroup; }
            set
            {
                SetProperty(ref _deviceGroup, value);
                // A null group writes a null id, which the not-null-or-empty rule rejects on the
                // next IsValid.
                InternalDeviceGroupId.Value = _deviceGroup?.ExternalId;
            }
        }

        KeyValueDto _status;
        public KeyValueDto Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); 
                // Like the group and personnel setters, clearing the status sets the validated
                // value to 0, which then fails validation.
                InternalStatusId.Value = _status?.Id ?? 0;
            }
        }

        KeyValueDto _personnel;
        public KeyValueDto Personnel
        {
            get { return _personnel; }
            set { SetProperty(ref _personnel, value);
                // A null personnel writes a null id, which the not-null-or-empty rule rejects on
                // the next IsValid.
                InternalPersonnelId.Value = _personnel?.ExternalId;
            }
        }

        [JsonIgnore]
        public bool HasMatch => HasNfcTag || HasQrTag;
        /// <summary>
        /// Copied into DeviceCreateDto by ToPost, but kept out of this object's own JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsForceCreate { get; set; }
        #region Add or Update Validatable Properties
        [JsonIgnore]
        public ValidatableProperty<string> InternalSerialNumber { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalName { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalDeviceGroupId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<int> InternalStatusId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalPersonnelId { get; set; }

        public DeviceDetailDto()
        {
            ImageUrls = new List<ImageUrlItem>();
            ImageBytes = new List<ImageItem>();
            InternalSerialNumber = new ValidatableProperty<string>(false, false);
            InternalName = new ValidatableProperty<string>(false, false);
            InternalDeviceGroupId = new ValidatableProperty<string>(false, false);
            InternalStatusId = new ValidatableProperty<int>(false, false);
            InternalPersonnelId = new ValidatableProperty<string>(false, false);
            // Must run after the wrappers are created, because it adds rules to their Validations
            // lists.
            AddValidations();
        }

        void AddValidations()
        {
            InternalSerialNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DeviceDetailDto_SeriNoGirmelisiniz });
            InternalName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DeviceDetailDto_CihazAdiGirmelisiniz });
            InternalDeviceGroupId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DeviceDetailDto_CihazGrubuSecmelisiniz });
            InternalStatusId.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.DeviceDetailDto_CihazDurumuSecmelisiniz });
            InternalPersonnelId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DeviceDetailDto_SorumluKisiSecmelisiniz });
        }

        public bool IsValid()
        {
            // Every Validate call runs before the results are combined, so each failing field gets
            // its message rather than stopping at the first failure.
            InternalName.Validate();
            InternalDeviceGroupId.Validate();
            InternalPersonnelId.Validate();
            InternalSerialNumber.Validate();
            InternalStatusId.Validate();
            return InternalName.IsValid && InternalDeviceGroupId.IsValid && InternalPersonnelId.IsValid && InternalSerialNumber.IsValid && InternalStatusId.IsValid;
        }

        public void FillInternalValues()
        {
            // DeviceGroup, Status and Personnel must be non-null here, because their members are
            // read without null checks.
            InternalSerialNumber.Value = SerialNumber;
            InternalName.Value = Name;
            InternalDeviceGroupId.Value = DeviceGroup.ExternalId;
            InternalStatusId.Value = Status.Id;
            InternalPersonnelId.Value = Personnel.ExternalId;
        }

        public void FillPostValues()
        {
            // Only these two are copied back; the group, status and personnel wrappers are written
            // by the setters and are never read back into the lookups.
            SerialNumber = InternalSerialNumber.Value;
            Name = InternalName.Value;
        }
        #endregion
        public DeviceCreateDto ToPost()
        {
            // Brand, Type, DeviceGroup and Personnel may be null and then send null ids, but
            // Status must be set. TagInfo is always sent; with no tag its fields are null and Type
            // is (int)TagType.None. ImageBytes passes the same list instance, not a copy.
            return new DeviceCreateDto
            {
                ExternalId = ExternalId,
                SerialNumber = this.SerialNumber,
                Name = this.Name,
                Model = this.Model,
                Location = this.Location,
                HasNfcTag = this.HasNfcTag,
                HasQrTag = this.HasQrTag,
                Description = this.Description,
                Code = this.Code,
                IsForceCreate = this.IsForceCreate,
                BrandExternalId = this.Brand?.ExternalId,
                TypeExternalId = this.Type?.ExternalId,
                DeviceGroupExternalId = this.DeviceGroup?.ExternalId,
                PersonnelExternalId = this.Personnel?.ExternalId,
                StatusId = this.Status.Id,
                TagInfo = new NfcTagPostDto
                {
                    DeviceGuid = TagInfo?.DeviceGuid,
                    TagSignature = TagInfo?.TagSignature,
                    Type = (int)(TagInfo?.Type ?? TagType.None)
                },
                ImageBytes = ImageBytes,
            };
        }
    }
}
