/*
 * Pairs a list of fiscal quarters with the external id of the selected one.
 */
namespace ZalleVia.Modules.Debit
{
    using ZalleVia.Entities;
    using System.Collections.Generic;

    public class FiscalDto
    {
        public List<KeyValueDto> FiscalQuarters { get; set; }

        public string SelectedFicalQuarterExternalId { get; set; }
    }
}
