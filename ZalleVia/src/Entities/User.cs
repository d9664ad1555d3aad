/*
 * Holds a user's name, locale, contact details, credential ids, subscriptions and account totals
 * as plain properties, plus an avatar path derived when read.
 */
using System.Text.Json.Serialization;

namespace ZalleVia.Entities
{
    public class User
    {
        public string Fullname { get; set; }

        public string Locale { get; set; }

        public int Type { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public string ImageUrl { get; set; }

        public string Token { get; set; }

        public string UserName { get; set; }

        public string Avatar { get; set; }

        public string PushNotificationToken { get; set; }

        public string ContactLocale { get; set; }

        public int? EmailCredentialId { get; set; }

        public int? PhoneCredentialId { get; set; }

        public bool IsEmailAddressVerified { get; set; }

        public bool IsCurrentAccount { get; set; }

        public decimal? CurrentAccountTotal { get; set; }

        public bool HasCampaignSmsSubscription { get; set; }

        public bool HasCampaignEmailSubscription { get; set; }

        public bool IsManager { get; set; }

        public int? LoginId { get; set; }

        /// <summary>
        /// Computed on each read by passing ImageUrl to
        /// Helper.DefaultImages.GetDefaultUserImageOrCurrent. The System.Text.Json attribute keeps
        /// that serialiser from writing it.
        /// </summary>
        [JsonIgnore]
        public string AvatarMobile => Helper.DefaultImages.GetDefaultUserImageOrCurrent(ImageUrl);
    }
}
