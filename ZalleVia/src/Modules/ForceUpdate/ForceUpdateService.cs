/*
 * Queries the api/settings/forceupdate endpoint for a boolean, calling it through ApiCallerBuilder
 * with fallback and retry policies.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;

namespace ZalleVia.Modules.ForceUpdate
{
    public class ForceUpdateService : BaseService, IForceUpdateService
    {
        public Task<ServiceResult<bool>> ForceUpdate()
        {
            // Task.Run unwraps the inner task, so callers await the API result directly.
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<bool>("api/settings/forceupdate", null)
                  .UseFallBackPolicy()
                  .UseRetryPolicy()
                  .GetAsync();
            });
        }
    }
}
