/*
 * Request data for a PDF of one profile and account over an optional date range, with a mail
 * address.
 */
using System;

namespace ZalleVia.Modules.Persons.Models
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
