/*
 * Expense line with derived VAT and display text, none of which is serialized.
 */
namespace ZalleVia.Modules.Debit
{
    using Newtonsoft.Json;

    public class ExpenseItemDto
    {
        public string ExternalId { get; set; }

        public string Name { get; set; }

        public decimal Amount { get; set; }

        public int VatRate { get; set; }

        public string Description { get; set; }

        public string InvoiceDetailExternalId { get; set; }

        /// <summary>
        /// Gives the VAT portion only, not the amount plus VAT. Amount 200 at VatRate 18 gives 36,
        /// and 10 at 5 gives 0.5 in decimal arithmetic.
        /// </summary>
        [JsonIgnore]
        public decimal AmountWithVatRate => (Amount * VatRate) / 100;

        /// <summary>
        /// VatRate 18 gives "%18".
        /// </summary>
        [JsonIgnore]
        public string VatText => $"%{VatRate}";

        /// <summary>
        /// A null or empty description shows " - ".
        /// </summary>
        [JsonIgnore]
        public string DescriptionForPopup => !string.IsNullOrEmpty(Description) ? Description : " - ";
    }
}
