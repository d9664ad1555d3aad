/*
 * Holds one unpaid invoice's display data and derives its text colour from whether the invoice is
 * expired.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using Xamarin.Forms;
namespace ZalleVia.Modules.UnpaidInvoices
{
    public class UnpaidInvoiceDto
    {
        public string InvoiceName { get; set; }
        public DateTime InvoiceDate { get; set; }
        public bool InvoiceIsExpired { get; set; }
        public double Amount { get; set; }
        public string DocumentNo { get; set; }

        /// <summary>
        /// Computed on every read rather than stored, so it follows any later change to
        /// InvoiceIsExpired.
        /// </summary>
        public Color TextColor => Color.FromHex(this.InvoiceIsExpired ? "#fb3a2f" : "#848484");
        public string Currency { get; set; } = "TL";
    }
}
