/*
 * Request body that names a profile and an account, an optional date range and a mail address.
 */
using System;
namespace ZalleVia.Modules.CurrentAccount
{
    public class PdfPostDto
    {
        public int ProfileId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Mail { get; set; }

        public int AccountId { get; set; }
    }
}
