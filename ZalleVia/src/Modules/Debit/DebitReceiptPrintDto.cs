/*
 * Carries receipt data as preformatted strings, so dates, totals and balances arrive as text. The
 * expense lines are Name and Value pairs from ExpenseItemPrintDto.
 */
namespace ZalleVia.Modules.Debit
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class DebitReceiptPrintDto
    {
        public string Date { get; set; }

        public string DueDate { get; set; }

        public string FiscalQuarter { get; set; }

        public string ProfileName { get; set; }

        public string ApartmentName { get; set; }

        public string CategoryName { get; set; }

        /// <summary>
        /// This list has no initializer and stays null until it is assigned.
        /// </summary>
        public List<ExpenseItemPrintDto> ExpenseItem { get; set; }

        public string Total { get; set; }

        public string Description { get; set; }

        public string Balance { get; set; }

        public string UpdateDate { get; set; }

        public string UpdateUser { get; set; }

        public string SiteName { get; set; }

        public string BalanceDate { get; set; }

        public string SubTotal { get; set; }

        public string VatTotal { get; set; }

        public string CompensationTotal { get; set; }

        public bool HasCompensation { get; set; }

        /// <summary>
        /// UsingVat is left out of JSON, while HasCompensation is serialized.
        /// </summary>
        [JsonIgnore]
        public bool UsingVat { get; set; }
    }
}
