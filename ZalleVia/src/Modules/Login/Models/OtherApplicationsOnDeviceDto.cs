/*
 * Lists other applications found on the device under a source application name. LastSavedPackages
 * is excluded from JSON, so it is never serialized with the rest.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.Login.Models
{
    public class OtherApplicationsOnDeviceDto
    {
        public string SourceApplicationName { get; set; }
        public List<OtherApplication> OtherApplications { get; set; }

        [JsonIgnore]
        public List<string> LastSavedPackages { get; set; }
    }

    public class OtherApplication
    {
        public string Library { get; set; }
        public string Name { get; set; }

        public bool IsActive { get; set; }
    }
}
