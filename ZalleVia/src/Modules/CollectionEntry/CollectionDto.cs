/*
 * Represents one row of a collection list: its ID, date, person name, amount and currency.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionDto : BindableBase
    {
        /// <summary>
        /// Reads and writes the ID under the JSON key CollectionExternalId.
        /// </summary>
        [JsonProperty("CollectionExternalId")]
        public string ExternalId { get; set; }
        public DateTime Date { get; set; }
        public string ProfileName { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
    }
}
