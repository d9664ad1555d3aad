/*
 * Carries a device's fields to the server as plain properties. These are its identity and
 * descriptive text, its NFC and QR flags, the external ids of its brand, type, group and
 * personnel, a numeric status, NFC tag data and attached images.
 */
using ZalleVia.Entities;
using System.Collections.Generic;

namespace ZalleVia.Modules.Devices
{
    /// <summary>
    /// Body sent when creating or updating a device; DeviceDetailDto.ToPost builds it.
    /// </summary>
    public class DeviceCreateDto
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
        public bool IsForceCreate { get; set; }
        public string BrandExternalId { get; set; }
        public string TypeExternalId { get; set; }
        public string DeviceGroupExternalId { get; set; }
        public string PersonnelExternalId { get; set; }
        public int StatusId { get; set; }
        public NfcTagPostDto TagInfo { get; set; }
        /// <summary>
        /// Holds ImageItem objects, not a raw byte array, despite the property name.
        /// </summary>
        public IList<ImageItem> ImageBytes { get; set; }
    }
}
