/*
 * Data shapes for the bank overview screen: BankOverview holds a permission flag and one
 * BankTransactionsDto per bank account. Each BankTransactionsDto pairs a BankDetail with its
 * transaction rows. The bindable properties here are computed on read from the stored fields, so
 * they stay in step with them. TransactionCount is the exception: its change notice must be raised
 * by hand after rows change. BankTransactionsRow derives its status text and colors from the
 * numeric VerifyStatus code.
 */
using ZalleVia.Globalization;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing;

namespace ZalleVia.Modules.Bank
{
    public class BankOverview
    {
        public List<BankTransactionsDto> Overview { get; set; }

        public bool Permission { get; set; }
    }

    public class BankTransactionsDto : Core.Base.BindableBase
    {
        public BankDetail BankDetail { get; set; }

        public ObservableRangeCollection<BankTransactionsRow> BankTransactions { get; set; }

        /// <summary>
        /// Left out of JSON because it is read from the row collection; it throws if
        /// BankTransactions is null.
        /// </summary>
        [JsonIgnore]
        public int TransactionCount => BankTransactions.Count;

        /// <summary>
        /// Adding or removing rows does not refresh bound TransactionCount labels, so callers
        /// invoke this after changing BankTransactions.
        /// </summary>
        public void TransactionCountChanged() => OnPropertyChanged(nameof(TransactionCount));
    }

    public class BankDetail
    {
        public string CashExternalId { get; set; }

        public int HiddenCashId { get; set; }

        public string CashName { get; set; }
        public string BankName { get; set; }

        public string BankAccountNo { get; set; }

        public string BankLogo { get; set; }

        /// <summary>
        /// Maps the lowercase logo key to an embedded SVG resource name, and the match is
        /// case-sensitive. Most keys map to "Bank.&lt;key&gt;.svg", but "excell" becomes
        /// "Bank.excellogo.svg" and "abank" becomes "Bank.alternatifbank.svg". A null, unknown or
        /// differently cased key falls to the default branch and yields an empty string.
        /// </summary>
        public string BankLogoSvg
        {
            get
            {
                switch (BankLogo)
                {
                    case "yapikredi":  return "Bank.yapikredi.svg";
                    case "akbank": return "Bank.akbank.svg";
                    case "albaraka": return "Bank.albaraka.svg";
                    case "denizbank": return "Bank.denizbank.svg";
                    case "finansbank": return "Bank.finansbank.svg";
                    case "garanti": return "Bank.garanti.svg";
                    case "halkbank": return "Bank.halkbank.svg";
                    case "ingbank": return "Bank.ingbank.svg";
                    case "isbank": return "Bank.isbank.svg";
                    case "kuveytturk": return "Bank.kuveytturk.svg";
                    case "sekerbank": return "Bank.sekerbank.svg";
                    case "teb": return "Bank.teb.svg";
                    case "turkiyefinans": return "Bank.turkiyefinans.svg";
                    case "ziraatbankasi": return "Bank.ziraatbankasi.svg";
                    case "vakifbank": return "Bank.vakifbank.svg";
                    case "fibabanka": return "Bank.fibabanka.svg";
                    case "excell": return "Bank.excellogo.svg";
                    case "abank": return "Bank.alternatifbank.svg";
                    case "anadolubank": return "Bank.anadolubank.svg";
                    case "odeabank": return "Bank.odeabank.svg";
                    case "vakifkatilim": return "Bank.vakifkatilim.svg";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// Defaults to "TL" when the payload carries no currency.
        /// </summary>
        public string Currency { get; set; } = "TL";

        public string Iban { get; set; }

        public decimal CashBalance { get; set; }

        public decimal BankBalance { get; set; }

        public DateTime RefreshTime { get; set; }

        public bool isExcell { get; set; }

        /// <summary>
        /// True whenever the bank-reported balance and the cash-book balance differ by any amount,
        /// including fractions.
        /// </summary>
        public bool HasBalanceDifference => BankBalance != CashBalance;

        /// <summary>
        /// Bank minus cash, so with BankBalance 1500 and CashBalance 1200 the result is 300, and it
        /// turns negative when the cash book is higher.
        /// </summary>
        public decimal BalanceDifference => BankBalance - CashBalance;
    }

    public class BankTransactionsRow
    {
        public string BankTransactionExternalId { get; set; }

        /// <summary>
        /// Kept as the raw string from the payload and not parsed into a DateTime.
        /// </summary>
        public string Date { get; set; }

        public string VoucherNo { get; set; }

        public string Description { get; set; }

        public decimal Amount { get; set; }

        public int VerifyStatus { get; set; }

        public Profile RelatedProfile { get; set; }

        /// <summary>
        /// Status codes 0, 1 and 2 map to localized texts; any other code shows "-".
        /// </summary>
        public string VerifyStatusText
        {
            get
            {
                if (VerifyStatus == 0) return AppResources.BankDtos_Iliskilendirilmis;
                else if (VerifyStatus == 1) return AppResources.BankDtos_KontrolEt;
                else if (VerifyStatus == 2) return AppResources.BankDtos_Iliskilendirilmemis;
                else return "-";
            }
        }

        /// <summary>
        /// Uses the same 0/1/2 codes as VerifyStatusText, and any other code falls back to
        /// Color.Default.
        /// </summary>
        public Color VerifyStatusColor
        {
            get
            {
                if (VerifyStatus == 0) return Color.FromHex("#4cd964");
                else if (VerifyStatus == 1) return Color.FromHex("#FF9500");
                else if (VerifyStatus == 2) return Color.FromHex("#B0B0B0");
                else return Color.Default;
            }
        }

        /// <summary>
        /// One fixed color for every row, whatever the sign of Amount.
        /// </summary>
        public Color AmountColor => Color.FromHex("#FB3A2F");

        public string Currency { get; set; } = "TL";
    }

    public class Profile
    {
        public string ProfileExternalId { get; set; }

        public string FullName { get; set; }

        public string ApartmentName { get; set; }
    }
}
