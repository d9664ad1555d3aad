/*
 * Holds device model, maker, name, OS version and platform strings attached to each error log.
 */
namespace ZalleVia.Modules
{
    public class CustomDeviceInfo
    {
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public string VersionString { get; set; }
        public string Platform { get; set; }
    }
}
