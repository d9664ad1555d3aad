/*
 * Holds two independent on/off flags for email and SMS communication.
 */
namespace ZalleVia.Modules.Settings
{
    public class CommunicationSettingsDto
    {
        public bool SendEmail { get; set; }
        public bool SendSms { get; set; }
    }
}
