/*
 * Platform-implemented contract that returns an identifier string for the current device.
 */
namespace ZalleVia.DS
{
    public interface ISystemService
    {
        string GetDeviceId();
    }
}
