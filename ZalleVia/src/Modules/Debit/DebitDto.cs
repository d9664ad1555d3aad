/*
 * Describes one debit entry, with a DateColor that is computed on each read.
 */
namespace ZalleVia.Modules.Debit
{
    using System;
    using Xamarin.Forms;

    public class DebitDto
    {
        public string ExternalId { get; set; }

        public DateTime DueDate { get; set; }

        public string ProfileName { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }



        /// <summary>
        /// This flag is set directly and is not derived from DueDate.
        /// </summary>
        public bool IsDueDatePast { get; set; }


        /// <summary>
        /// Returns one of two fixed hex colors, depending only on IsDueDatePast.
        /// </summary>
        public Color DateColor
        {
            get
            {
                if (!IsDueDatePast)
                {
                    return Color.FromHex("#3b3b3b");
                }
                return Color.FromHex("#e42929");
            }
        }
    }
}
