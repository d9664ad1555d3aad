/*
 * Identifies a device by its guid, tag type and tag signature.
 */
namespace ZalleVia.Modules.Fault.Models
{
	using System;

	public class NfcTagDto
    {
        public string DeviceGuid { get; set; }
        public TagType Type { get; set; }
        public string TagSignature { get; set; }
    }
}
