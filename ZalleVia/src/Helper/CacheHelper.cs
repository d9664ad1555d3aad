/*
 * Wraps Akavache's UserAccount store with typed reads that fall back to a default, writes with a
 * 60-day default expiry, and per-key invalidation, each timed by PerformanceProfiler. GetCacheKey
 * appends the current site id so site-scoped entries stay separate per site.
 * InvalidateServiceCaches uses it to drop four such entries, while InvalidateAll clears
 * LocalMachine and Preferences instead.
 */
using Akavache;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.PoolValues.Models;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Helper
{
    public static class CacheHelper
    {
        /// <summary>
        /// Blocks the calling thread until the read finishes; Catch turns a missing key or any read
        /// error into defaultValue, so an absent entry and a failed read look the same.
        /// </summary>
        public static T Get<T>(string key, T defaultValue = default)
        {
            PerformanceProfiler.Start($"CacheHelper.Get-{key}");
            T returnValue = BlobCache.UserAccount.GetObject<T>(key).Catch(Observable.Return(defaultValue)).GetAwaiter().GetResult();
            PerformanceProfiler.Stop($"CacheHelper.Get-{key}");
            return returnValue;
        }

        public static async Task<T> GetAsync<T>(string key, T defaultValue = default)
        {
            PerformanceProfiler.Start($"CacheHelper.GetAsyncData-{key}");
            var returnValue = await BlobCache.UserAccount.GetObject<T>(key).Catch(Observable.Return(defaultValue)).GetAwaiter();
            PerformanceProfiler.Stop($"CacheHelper.GetAsyncData-{key}");
            return returnValue;
        }

        /// <summary>
        /// Errors are printed and swallowed, and the profiler is stopped on both paths so each
        /// Start gets its Stop.
        /// </summary>
        public static async Task Set<T>(string key, T data, TimeSpan? expireTime = null)
        {
            try
            {
                PerformanceProfiler.Start($"CacheHelper.Set-{key}");
                // A null expireTime keeps the entry for 60 days.
                await BlobCache.UserAccount.InsertObject(key, data, expireTime ?? TimeSpan.FromDays(60)).GetAwaiter();
                PerformanceProfiler.Stop($"CacheHelper.Set-{key}");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Console.WriteLine($"{key} could not be set to cache.");
                PerformanceProfiler.Stop($"CacheHelper.Set-{key}");
            }
        }

        public static async Task Invalidate<T>(string key)
        {
            try
            {
                PerformanceProfiler.Start($"CacheHelper.InvalidateFromUserAccount-{key}");
                await BlobCache.UserAccount.InvalidateObject<T>(key).GetAwaiter();
                PerformanceProfiler.Stop($"CacheHelper.InvalidateFromUserAccount-{key}");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                PerformanceProfiler.Stop($"CacheHelper.InvalidateFromUserAccount-{key}");
            }
        }

        /// <summary>
        /// Each removal runs in turn for the active site only; one failing does not stop the rest,
        /// because Invalidate swallows it.
        /// </summary>
        public static async Task InvalidateServiceCaches()
        {
            await Invalidate<List<MenuAuthorizationDto>>(GetCacheKey(CacheKeys.MenuAuthorization, includeSiteId: true));
            await Invalidate<SecurityGroupDto>(GetCacheKey(CacheKeys.SecurityGroup, includeSiteId: true));
            await Invalidate<List<PoolFacilityDto>>(GetCacheKey(CacheKeys.Facilities, includeSiteId: true));
            await Invalidate<List<ZalleVia.Modules.Persons.Models.SearchApartmentDto>>(GetCacheKey(CacheKeys.Apartments, includeSiteId: true));
        }

        /// <summary>
        /// If either cache step throws, Preferences.Clear is skipped and the error is only printed.
        /// </summary>
        public static async Task InvalidateAll()
        {
            try
            {
                await BlobCache.LocalMachine.InvalidateAll().GetAwaiter();
                await BlobCache.LocalMachine.Vacuum().GetAwaiter();
                Xamarin.Essentials.Preferences.Clear();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Example: "Facilities" with site id 12 gives "Facilities-12"; with includeSiteId false
        /// the key is returned unchanged.
        /// </summary>
        public static string GetCacheKey(string cacheKey, bool includeSiteId)
        {
            return includeSiteId ? $"{cacheKey}-{LoginProvider.GetCurrentSiteId()}" : cacheKey;
        }
    }
}
