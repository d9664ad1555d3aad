/*
 * Minimal expense item record: an id, a name and a VAT rate.
 */
namespace ZalleVia.Modules.Debit
{
    public class ExpenseItemListDto
    {
        public string ExternalId { get; set; }

        public string Name { get; set; }

        public int VatRate { get; set; }
    }
}
