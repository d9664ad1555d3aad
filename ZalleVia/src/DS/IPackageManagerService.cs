using ZalleVia.Modules.Login.Models;

namespace ZalleVia.DS
{
    public interface IPackageManagerService
    {
        /// <summary>
        /// Returns the user-installed apps not yet in the cached list.
        /// </summary>
        OtherApplicationsOnDeviceDto GetInstalledPackages(string sourceApplicationName);
    }
}
