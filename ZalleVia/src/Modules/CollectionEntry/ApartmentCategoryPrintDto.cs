/*
 * Holds a name and a value as two plain strings.
 */
namespace ZalleVia.Modules.CollectionEntry
{
    public class ApartmentCategoryPrintDto
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
