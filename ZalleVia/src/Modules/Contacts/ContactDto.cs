/*
 * Holds one contact's details and derives a display image and a one-letter sort key.
 */
using System;

namespace ZalleVia.Modules.Contacts
{
    public class ContactDto
    {
        public string ExternalId { get; set; }
        public string ImageUrl { get; set; }
        public string UserFullName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }

        public string MobileImageUrl => Helper.DefaultImages.GetDefaultUserImageOrCurrent(ImageUrl);
        /// <summary>
        /// Null, empty or whitespace-only names give "?"; otherwise the first character is
        /// uppercased, so "maria" gives "M".
        /// </summary>
        public string NameSort=>string.IsNullOrWhiteSpace(UserFullName)||UserFullName.Length == 0?"?": UserFullName[0].ToString().ToUpper();
    }
}
