/*
 * Holds one debit row for a list. DateColor is read-only and is recomputed on each read from
 * IsDueDatePast, giving one hex color before the due date passes and another after.
 */
using Xamarin.Forms;
using System;

namespace ZalleVia.Modules.Debit
{
    public class DebitListDto
    {
        public int Id { get; set; }
        public DateTime DueDate { get; set; }
        public int ProfileId { get; set; }
        public string ProfileName { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool IsDueDatePast { get; set; }
        public Color DateColor { get { return !IsDueDatePast ? Color.FromHex("#3b3b3b") : Color.FromHex("#e42929"); } }
    }
}
