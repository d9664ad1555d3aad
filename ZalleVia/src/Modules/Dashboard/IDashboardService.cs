/*
 * Declares a single asynchronous call that yields the dashboard data in a ServiceResult.
 */
using System.Threading.Tasks;
using ZalleVia.Core.Service;
namespace ZalleVia.Modules.Dashboard
{
    public interface IDashboardService
    {
        Task<ServiceResult<DashboardDto>> GetDashboard();
    }
}
