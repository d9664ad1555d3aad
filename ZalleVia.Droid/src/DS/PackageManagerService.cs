/*
 * Collects the non-system packages installed on the device that are not in a cached package list,
 * and returns them in one transfer object with the caller's source application name. The cached
 * list is read first and stored on the result, so the filter and the caller see the same list.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using ZalleVia.DS;
using ZalleVia.Helper;
using ZalleVia.Modules.Login.Models;
using Xamarin.Essentials;

namespace ZalleVia.Droid.DS
{
    public class PackageManagerService : IPackageManagerService
    {
        public OtherApplicationsOnDeviceDto GetInstalledPackages(string sourceApplicationName)
        {
            var applications = new OtherApplicationsOnDeviceDto
            {
                OtherApplications = new List<OtherApplication>(),
                SourceApplicationName = sourceApplicationName,
            };

            applications.LastSavedPackages = CacheHelper.Get<List<string>>(CacheKeys.InstalledPackages, new List<string>());
            // Apps with the system flag are dropped, as is any package name already in the cached
            // list. With an empty cache, every non-system package is returned.
            var installedPackages = Platform.CurrentActivity.PackageManager.GetInstalledPackages(PackageInfoFlags.MetaData)
                .Where(x => !x.ApplicationInfo.Flags.HasFlag(ApplicationInfoFlags.System) &&
                            !applications.LastSavedPackages.Contains(x.PackageName));
            foreach (var netxInfo in installedPackages)
            {
                // The label from the package manager becomes Name. IsActive copies the
                // application's enabled flag.
                var info = Platform.CurrentActivity.PackageManager.GetApplicationLabel(netxInfo.ApplicationInfo);
                applications.OtherApplications.Add(new OtherApplication
                {
                    Library = netxInfo.PackageName,
                    Name = info,
                    IsActive = netxInfo.ApplicationInfo.Enabled
                });
            }

            return applications;
        }
    }
}
