/*
 * Fetches the apartment list for one block from the site API by running the request builder's call
 * through Task.Run and returning its service result.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.Persons.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchApartmentService : BaseService, ISearchApartmentService
    {
        public Task<ServiceResult<List<SearchApartmentDto>>> GetApartments(string blockExternalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<SearchApartmentDto>>("api/site/apartments")
                       .UseFallBackPolicy()
                       .UseRetryPolicy()
                       .UseCache(CacheHelper.GetCacheKey(CacheKeys.Apartments + blockExternalId, true), TimeSpan.FromMinutes(3), false)
                       .GetAsync(new ApiParameter("blockExternalId", blockExternalId),
                                 new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
