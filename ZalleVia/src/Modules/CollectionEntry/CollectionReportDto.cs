/*
 * Holds the URL of a collection report as a single settable string.
 */
namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionReportDto
    {
        public string Url { get; set; }
    }
}
