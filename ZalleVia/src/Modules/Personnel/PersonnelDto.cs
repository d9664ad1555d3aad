/*
 * Carries one personnel record, with JSON-mapped raw fields and display-only properties derived
 * from them that serialization skips. The derived getters read the raw fields on each access.
 */
using ZalleVia.Helper;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.Personnel
{
    public class PersonnelDto
    {
        public string ExternalId { get; set; }
        public string ImageUrl { get; set; }
        public string PersonnelFullName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }


        [JsonIgnore]
        public string FullName
        {
            get
            {
                // A null or empty name becomes "-", so later readers never get an empty string.
                return !string.IsNullOrEmpty(PersonnelFullName) ? PersonnelFullName : "-";
            }
        }

        [JsonIgnore]
        public string MobileImageUrl
        {
            get
            {
                // The helper decides from ImageUrl whether a default user image replaces it.
                return DefaultImages.GetDefaultUserImageOrCurrent(ImageUrl);
            }
        }
        [JsonIgnore]
        public string NameSort
        {
            get
            {
                // Because FullName falls back to "-", a missing name sorts under "-"; "?" appears
                // only for whitespace names such as "  ". Example: "anna" gives "A".
                return !string.IsNullOrWhiteSpace(FullName) ? FullName[0].ToString().ToUpper() : "?";
            }
        }
    }




}
