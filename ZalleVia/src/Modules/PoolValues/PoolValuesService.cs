/*
 * Wraps the pool-value REST endpoints: listing records by page, reading, creating, updating and
 * deleting one record, and fetching facilities and measurement parameters. Every method builds an
 * ApiCallerBuilder for a relative path, adds the fallback and retry policies, and runs the call
 * inside Task.Run, handing back its ServiceResult. GET calls pass api-version 1.1 as an
 * ApiParameter, while PUT, POST and DELETE put it straight into the URL query string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.PoolValues
{
    public class PoolValuesService : IPoolValuesService
    {
        /// <summary>
        /// The page index is sent as a query parameter and defaults to 0.
        /// </summary>
        public Task<Core.Service.ServiceResult<List<Models.PoolValueDto>>> GetPoolValues(int page = 0)
        {
            return Task.Run(() => new Helper.ApiCallerBuilder<List<Models.PoolValueDto>>("api/poolvalue", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new Helper.ApiParameter("page", page.ToString()),
                    new Helper.ApiParameter("api-version", "1.1")));
        }

        public Task<Core.Service.ServiceResult<Models.PoolValueDetailDto>> GetPoolValue(string externalId)
        {
            // The externalId is appended to the path exactly as given.
            return Task.Run(() => new Helper.ApiCallerBuilder<Models.PoolValueDetailDto>("api/poolvalue/" + externalId, null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new Helper.ApiParameter("api-version", "1.1")));
        }

        public Task<Core.Service.ServiceResult<object>> UpdatePoolValue(Models.PoolValueDetailDto poolValue)
        {
            // The record's ExternalId selects the target in the path. It is ignored by JSON, so it
            // stays out of the body, as do the validation wrappers.
            return Task.Run(() => new Helper.ApiCallerBuilder<object>("api/poolvalue/" + poolValue.ExternalId + "?api-version=1.1", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PutAsync(poolValue));
        }

        public Task<Core.Service.ServiceResult<object>> DeletePoolValue(string id)
        {
            return Task.Run(() => new Helper.ApiCallerBuilder<object>("api/poolvalue/" + id + "?api-version=1.1", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .DeleteAsync());
        }

        public Task<Core.Service.ServiceResult<object>> CreatePoolValue(Models.PoolValueDetailDto poolValue)
        {
            // POST sends the detail DTO to the collection path, with no id in the URL.
            return Task.Run(() => new Helper.ApiCallerBuilder<object>("api/poolvalue?api-version=1.1", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(poolValue));
        }

        public Task<Core.Service.ServiceResult<List<Models.PoolFacilityDto>>> GetFacilities()
        {
            // Only this call is cached, under a key derived from CacheKeys.Facilities, for one
            // minute. Repeat calls within that window may be answered from the cache.
            return Task.Run(() => new Helper.ApiCallerBuilder<List<Models.PoolFacilityDto>>("api/poolvalue/facilities", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .UseCache(Helper.CacheHelper.GetCacheKey(Helper.CacheKeys.Facilities,
                        true),
                    System.TimeSpan.FromMinutes(1))
                .GetAsync(new Helper.ApiParameter("api-version", "1.1")));
        }

        public Task<Core.Service.ServiceResult<List<Models.MeasurementDto>>> GetMeasurements()
        {
            // Parameters come back as MeasurementDto items, the same type a detail record holds in
            // Parameters.
            return Task.Run(() => new Helper.ApiCallerBuilder<List<Models.MeasurementDto>>("api/poolvalue/parameters", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new Helper.ApiParameter("api-version", "1.1")));
        }
    }
}
