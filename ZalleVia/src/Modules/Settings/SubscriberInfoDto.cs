/*
 * Holds electricity, gas, water and internet subscription numbers as strings, none of them parsed
 * or checked.
 */
namespace ZalleVia.Modules.Settings
{
    public class SubscriberInfoDto
    {
        public string ElectricitySubscriptionNo { get; set; }

        public string GasSubscriptionNo { get; set; }

        public string WaterSubscriptionNo { get; set; }

        public string InternetSubscriptionNo { get; set; }
    }
}
