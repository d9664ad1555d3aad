/*
 * Fetches menu authorizations and the security group from the API through ApiCallerBuilder, with
 * fallback, retry and cache steps. Each call runs inside Task.Run, whose overload for an async
 * delegate unwraps the inner task, so callers await the ServiceResult directly.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Menu
{
    public class MenuService : BaseService, IMenuService
    {
        #region Methods

        public Task<ServiceResult<List<MenuAuthorizationDto>>> GetMenuAuthorizations(bool forceRefresh = false)
        {
            return Task.Run(() =>
            {
                // Cached for 15 minutes; forceRefresh is handed to the cache step and the request
                // carries api-version 1.1.
                return new ApiCallerBuilder<List<MenuAuthorizationDto>>($"api/auth/menu", null)
                .UseFallBackPolicy().UseRetryPolicy().UseCache(CacheHelper.GetCacheKey(CacheKeys.MenuAuthorization, true), TimeSpan.FromMinutes(15), forceRefresh).GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<SecurityGroupDto>> GetPermission()
        {
            return Task.Run(() =>
            {
                // Cached for 3 minutes, and callers have no parameter to force a refresh.
                return new ApiCallerBuilder<SecurityGroupDto>($"api/auth/securityGroup", null)
                .UseFallBackPolicy().UseRetryPolicy().UseCache(CacheHelper.GetCacheKey(CacheKeys.SecurityGroup, true), TimeSpan.FromMinutes(3)).GetAsync();
            });
        }

        #endregion Methods
    }
}
