/*
 * Carries data read from an NFC tag; TagSignature is excluded from JSON serialization.
 */
namespace ZalleVia.Modules.Fault.Models
{
    using Newtonsoft.Json;
    using System;

    public class NfcTagWriteDto
    {
        public string DeviceGuid { get; set; }
        public int Type { get; set; }

        [JsonIgnore]
        public string TagSignature { get; set; }
    }
}
