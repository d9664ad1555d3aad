/*
 * Holds three boolean view flags: balance, phone number and attachment.
 */
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class SecurityGroupDto
    {
        public bool ViewBalance { get; set; }

        public bool ViewPhoneNumber { get; set; }

        public bool ViewAttachment { get; set; }
    }
}
