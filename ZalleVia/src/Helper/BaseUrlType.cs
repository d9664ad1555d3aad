/*
 * Back-end channels; SettingsManager keeps the chosen one in preferences as an int.
 */
namespace ZalleVia.Helper
{
    public enum BaseUrlType
    {
        Alpha,
        Beta,
        Release
    }
}
