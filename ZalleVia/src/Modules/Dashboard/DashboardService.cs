/*
 * Fetches the dashboard data from api/dashboard through ApiCallerBuilder with fallback and retry
 * policies, returning a ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Dashboard
{
    public class DashboardService : BaseService, IDashboardService
    {
        public Task<ServiceResult<DashboardDto>> GetDashboard()
        {
            return Task.Run(() => new ApiCallerBuilder<DashboardDto>("api/dashboard", null).UseFallBackPolicy().UseRetryPolicy().GetAsync());
        }
    }
}
