/*
 * Fetches the facility list from "api/facility" through ApiCallerBuilder, calling
 * UseFallBackPolicy and then UseRetryPolicy before the GET.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Facilities
{
    public class FacilityService : BaseService, IFacilityService
    {
        public Task<ServiceResult<List<FacilityDto>>> GetFacilityList()
        {
            return Task.Run(() =>
            {
                // Task.Run unwraps the inner task, so callers await the GET's ServiceResult
                // directly.
                return new ApiCallerBuilder<List<FacilityDto>>("api/facility").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
