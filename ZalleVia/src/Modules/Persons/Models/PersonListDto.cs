/*
 * Describes one person in a list: identity, currency, balance, status and profile details come
 * from JSON. The JsonIgnore properties derive display values from Balance, Status and FullName.
 * Each is recomputed on every read, so it follows later changes to those fields.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Persons.Models
{
    public class PersonListDto
    {
        #region Properties

        public int Id { get; set; }

        public string ExternalId { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Para birimi
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Bakiye
        /// </summary>
        public decimal Balance { get; set; }

        [JsonIgnore]
        public string BalanceText
        {
            get
            {
                // The tr-TR culture uses "." for thousands and "," for decimals. The absolute
                // value is formatted, and negatives gain a literal "+" prefix: -1234.5 gives
                // "+1.234,50", while 1234.5 gives "1.234,50" and zero gives "0,00".
                return string.Format(new CultureInfo("tr-TR"), Balance < 0 ? "{0:+#,0.00}" : "{0:#,0.00}", Math.Abs(Balance));
            }
        }
        [JsonIgnore]
        public string CurrencyText
        {
            get
            {
                // Negative balances are tagged "(A)", and zero or positive ones "(B)". For
                // example, Currency "TL" with Balance -5 yields "TL (A)".
                var b = Balance < 0 ? "(A)" : "(B)";
                return String.Format(this.Currency + " " + b);
            }
        }

        [JsonIgnore]
        public Color UserStatusColor
        {
            get
            {
                // NotConnected and any unlisted status fall back to the same color, so only
                // Connected and Deleted stand out.
                switch (Status)
                {
                    case UserStatus.Connected:
                        return Color.FromHex("#4cd964");

                    case UserStatus.NotConnected:
                        return Color.FromHex("#848484");

                    case UserStatus.Deleted:
                        return Color.FromHex("#fb3a2f");

                    default:
                        return Color.FromHex("#848484");
                }
            }
        }

        [JsonIgnore]
        public Color BalanceColor
        {
            get
            {
                // Negative balances reuse the Connected status color. Zero and positive balances
                // get a separate color.
                if (Balance < 0)
                {
                    return Color.FromHex("#4cd964");
                }
                else
                {
                    return Color.FromHex("#3b3b3b");
                }
            }
        }
        /// <summary>
        /// Kullanici durum
        /// </summary>
        public UserStatus Status { get; set; }

        public string ProfileType { get; set; }
        public string Phone { get; set; }
        public string ApartmentsText { get; set; }
        public bool IsEmployee { get; set; }
        public DateTime RequestDate { get; set; }

        [JsonIgnore]
        public string NameSort
        {
            get
            {
                // Returns the first character, uppercased, as a grouping key, or "?" for null,
                // empty or all-whitespace names. A leading space is kept: " ali" yields " ", while
                // "ali veli" yields "A".
                if (!string.IsNullOrWhiteSpace(FullName) && FullName.Length > 0)
                {
                    return (FullName[0].ToString()).ToUpper();
                }
                return "?";
            }
        }

        #endregion Properties
    }
}
