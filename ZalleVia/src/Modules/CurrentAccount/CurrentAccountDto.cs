/*
 * Holds current account data for display: raw fields are set directly, and read-only properties
 * derive the image URL, a Turkish-formatted balance, a currency label and a text color from
 * ImageUrl or the sign of Balance.
 */
using System;
using System.Globalization;
using ZalleVia.Entities;
using ZalleVia.Helper;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.CurrentAccount
{
    public class CurrentAccountDto
    {
        public string ExternalId { get; set; }

        public string ImageUrl { get; set; }

        public string CurrentAccountTitle { get; set; }

        public string CurrentAccountCode { get; set; }

        public string Person { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Description { get; set; }

        public string DescriptionIcon { get; set; }

        public decimal Debt { get; set; }

        public decimal Due { get; set; }

        public decimal Balance { get; set; }

        public string MobileImageUrl {
            get {
                return DefaultImages.DefaultFacilityImageOrCurrent(ImageUrl);
            }
        }

        /// <summary>
        /// Prints the absolute value with Turkish separators and marks negatives with a plus, so
        /// -1234.5 gives "+1.234,50" and 1234.5 gives "1.234,50".
        /// </summary>
        public string BalanceText {
            get {
                string positiveFormat = "{0:#,0.00}";
                string negativeFormat = "{0:+#,0.00}";
                var format = Balance < 0 ? negativeFormat : positiveFormat;
                return string.Format(new CultureInfo("tr-TR"), format, Math.Abs(Balance));
            }
        }

        public string CurrencyText {
            get {
                // Uses the same sign test as BalanceText, so with the default Currency a negative
                // balance reads "TL (A)" and a zero or positive one reads "TL (B)".
                var currency = Balance < 0 ? "(A)" : "(B)";
                return string.Format(Currency + " " + currency);
            }
        }

        /// <summary>
        /// Negative balances get a fixed hex color; other balances read LabelDefaultTextColor, so
        /// Application.Current must hold that resource.
        /// </summary>
        public Color BalanceColor {
            get {
                if (Balance < 0)
                    return Color.FromHex("#4cd964");
                return (Color)Application.Current.Resources["LabelDefaultTextColor"];
            }
        }

        public string Currency { get; set; } = "TL";
    }
}
