/*
 * Carries a printed collection document's details, with amounts and dates already as strings and a
 * per-apartment breakdown, filled from JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionPrintDto
    {
        /// <summary>
        /// Read from and written to JSON as DetailedCollectionExternalId.
        /// </summary>
        [JsonProperty("DetailedCollectionExternalId")]
        public string CollectionExternalId { get; set; }

        public string SiteName { get; set; }

        public string DocumentType { get; set; }

        public string DocumentDate { get; set; }

        public string UserName { get; set; }

        public string DocumentNumber { get; set; }

        public string Total { get; set; }

        public string Description { get; set; }

        public string Balance { get; set; }

        public string CreatedDate { get; set; }

        public string CreatedBy { get; set; }

        public List<ApartmentPrintDto> Apartments { get; set; }
    }
}
