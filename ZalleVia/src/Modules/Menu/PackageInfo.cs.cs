/*
 * Package support states are numbered from 1, so values run 1 to 3.
 */
namespace ZalleVia.Modules.Menu
{
    public enum PackageInfo
    {
        NotSupported = 1,
        NotPurchased,
        Supported
    }
}
