namespace ZalleVia.Modules.Devices
{
    /// <summary>
    /// The few device fields shown on a fault or maintenance record.
    /// </summary>
    public class DeviceInfoDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public string BrandName { get; set; }
        public string Model { get; set; }
    }
}
