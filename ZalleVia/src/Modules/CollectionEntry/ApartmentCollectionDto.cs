/*
 * Holds one apartment's collection amounts, grouped by category, and derives a formatted total
 * from those amounts for display without sending the total in JSON.
 */
using ZalleVia.Utility;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.CollectionEntry
{
    public class ApartmentCollectionDto
    {
        public string ApartmentExternalId { get; set; }
        public string ApartmentName { get; set; }
        public string ApartmentExitDate { get; set; }
        public string Currency { get; set; }
        public List<CollectionCategoryDto> Categories { get; set; }

        /// <summary>
        /// Sums the category Values and formats the sum in the apartment's Currency; an empty list
        /// gives zero, and a null Categories gives a null string.
        /// </summary>
        [JsonIgnore]
        public string ApartmentTotal => Categories?.Sum(c => c.Value).DecimalToMoney(Currency);
    }
}
