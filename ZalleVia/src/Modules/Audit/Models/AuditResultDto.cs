/*
 * Summary of an audit result, with a display color derived from Result.
 */
using ZalleVia.Globalization;
using System;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditResultDto
    {
        public DateTime Date { get; set; }
        public string Subject { get; set; }
        public string ResultTypeName { get; set; }
        public AuditResultType Result { get; set; }
        /// <summary>
        /// Uses the same mapping as AuditListDto's color but is not JsonIgnore here. ResultTypeName
        /// is set separately and is not derived from Result.
        /// </summary>
        public Color ResultTypeColor
        {
            get
            {
                return Result switch
                {
                    AuditResultType.Available => Color.FromHex("#4cd964"),
                    AuditResultType.NotAvailable => Color.FromHex("#e42929"),
                    AuditResultType.ReCheck => Color.FromHex("#ff9500"),
                    AuditResultType.NotStarted => Color.FromHex("#00A5DF"),
                    _ => Color.FromHex("#4cd964"),
                };
            }
        }
    }
}
