/*
 * Platform-implemented contract that reports the device's language as a plain string.
 */
namespace ZalleVia.DS
{
    public interface ILanguageService
    {
        string GetDeviceLanguage();
    }
}
