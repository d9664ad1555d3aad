/*
 * Name and preformatted Value text for one printed receipt line.
 */
namespace ZalleVia.Modules.Debit
{
    public class ExpenseItemPrintDto
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
