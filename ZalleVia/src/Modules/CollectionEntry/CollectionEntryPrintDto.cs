/*
 * Printable summary of a saved collection, with the header fields, total and balance already
 * formatted as strings and a per-apartment breakdown in Apartments.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionEntryPrintDto
    {
        public int Id { get; set; }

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
