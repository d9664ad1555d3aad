/*
 * Person row data: plain properties carry values, while JsonIgnore properties derive display text
 * and colors from them. Setting Email or Phone notifies bindings of that property, and setting
 * Status notifies ShowConnectedUser, ShowNotConnectedUser and UserStatusColor, which all read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Persons.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Persons
{
    public class PersonDto : BindableBase
    {
        public string ProfileExternalId { get; set; }
        public string ImageUrl { get; set; }
        public string FullName { get; set; }
        public string Email { get => email; set { email = value; OnPropertyChanged(nameof(Email)); } }
        public string Phone { get => phone; set { phone = value; OnPropertyChanged(nameof(Phone)); } }
        public List<ApartmentDto> Apartments { get; set; }
        public decimal Balance { get; set; }
        public decimal Debt { get; set; }
        public decimal Due { get; set; }
        public string Currency { get; set; } = ("TL");
        public UserStatus Status { get => status; set { status = value; OnPropertyChanged(nameof(ShowConnectedUser)); OnPropertyChanged(nameof(ShowNotConnectedUser)); OnPropertyChanged(nameof(UserStatusColor)); } }
        public User ConnectedUser { get; set; }
        public List<string> ApartmentRelatedProfiles { get; set; }
        public List<string> UserEmails { get; set; }
        public string ProfileType { get; set; }
        public string VehiclePlates { get; set; }
        [JsonIgnore]
        public Color BalanceColor => Balance < decimal.Zero ? Color.FromHex("#4cd964") : Color.FromHex("#3b3b3b");
        [JsonIgnore]
        public string BalanceText => string.Format(new CultureInfo("tr-TR"), Balance < decimal.Zero ? "{0:+#,0.00}" : "{0:#,0.00}", Math.Abs(Balance));
        [JsonIgnore]
        public string CurrencyText
        {
            get
            {
                // The suffix uses the same sign test as BalanceText, so Currency "TL" with Balance
                // -5 gives "TL (A)" and with Balance 0 gives "TL (B)".
                var appendCurr = Balance < decimal.Zero ? "(A)" : "(B)";
                return string.Format(Currency + " " + appendCurr);
            }
        }
        [JsonIgnore]
        public string MobileImageUrl => DefaultImages.GetDefaultUserImageOrCurrent(ImageUrl);
        [JsonIgnore]
        public Color UserStatusColor
        {
            get
            {
                // Any status other than the three listed gets the same color as NotConnected.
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
        public string ApartmentsText => Apartments == null ? "" : String.Join(Environment.NewLine, Apartments.Select(x =>  string.IsNullOrEmpty(x.BlockName) ? x.Name.Trim() : x.BlockName.Trim() + "-" + x.Name.Trim()));
        [JsonIgnore]
        public string ApartmentRelatedProfilesText => ApartmentRelatedProfiles == null || !ApartmentRelatedProfiles.Any() ? "" : String.Join(Environment.NewLine, ApartmentRelatedProfiles);
        [JsonIgnore]
        public bool ShowConnectedUser => Status == UserStatus.Connected;
        [JsonIgnore]
        public bool ShowNotConnectedUser => Status == UserStatus.NotConnected;
        [JsonIgnore]
        public string NameSort
        {
            get
            {
                // Null, empty or whitespace-only names sort under "?"; otherwise the first
                // character is uppercased, so "zed" gives "Z", and a leading space is kept as " ".
                if (string.IsNullOrWhiteSpace(FullName) || FullName.Length == 0) return "?";
                return FullName[0].ToString().ToUpper();
            }
        }

        #region Backings

        /// <summary>
        /// Backing fields for the notifying setters of Email, Phone and Status.
        /// </summary>
        string email;
        string phone;
        UserStatus status;
        #endregion
    }
}
