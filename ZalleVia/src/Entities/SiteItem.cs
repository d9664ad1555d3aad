/*
 * Identifies a site together with one profile on it. It offers a label joining both names and
 * value equality over the identifying fields.
 */
using ZalleVia.Core.Base;
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class SiteItem : BindableBase
    {
        public int SiteId { get; set; }

        public string SiteName { get; set; }

        public string ProfileName { get; set; }

        public UserProfileType ProfileType { get; set; }

        public State State { get; set; }

        public ApplicationType Application { get; set; }

        public int ProfileId { get; set; }

        /// <summary>
        /// Read from and written to JSON as ProfileGuid.
        /// </summary>
        [JsonProperty("ProfileGuid")]
        public string ProfileExternalId { get; set; }

        public string Apartments { get; set; }

        public string AuthorizationName { get; set; }

        public string Logo { get; set; }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                // For example, site "North" and profile "Owner" give "North - Owner". A null name
                // leaves that side empty.
                return SiteName + " - " + ProfileName;
            }
        }

        public override bool Equals(object obj)
        {
            var item = obj as SiteItem;

            return item != null &&
                   SiteId == item.SiteId &&
                   SiteName == item.SiteName &&
                   ProfileId == item.ProfileId &&
                   ProfileExternalId == item.ProfileExternalId &&
                   ProfileName == item.ProfileName &&
                   ProfileType == item.ProfileType &&
                   State == item.State &&
                   Application == item.Application;
        }

        /// <summary>
        /// Hashes five of the nine fields compared in Equals, so equal items still hash alike, and
        /// unchecked lets the multiplication wrap. For example, SiteId 1, ProfileId 2 and null
        /// strings give 487621010.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + SiteId;
                hash = hash * 31 + (SiteName?.GetHashCode() ?? 0);
                hash = hash * 31 + ProfileId;
                hash = hash * 31 + (ProfileExternalId?.GetHashCode() ?? 0);
                hash = hash * 31 + (ProfileName?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }
}
