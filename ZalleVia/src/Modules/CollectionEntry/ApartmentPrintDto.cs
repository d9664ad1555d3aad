/*
 * Groups a name with a list of category name/value pairs; the list stays null until it is
 * assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.CollectionEntry
{
    public class ApartmentPrintDto
    {
        public string Name { get; set; }
        public List<ApartmentCategoryPrintDto> Categories { get; set; }
    }
}
