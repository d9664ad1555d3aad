/*
 * Site-level VAT and category flags, with Currency defaulting to "TL" unless it is set.
 */
namespace ZalleVia.Modules.Debit
{
    public class SiteVat
    {
        public bool UsingVat { get; set; }

        public bool UsingCategory { get; set; }

        public string Currency { get; set; } = "TL";
    }
}
