/*
 * Wraps the maintenance-order HTTP endpoints. Each method builds an ApiCallerBuilder for a
 * relative route, adds the fallback and then the retry policy, and issues a GET with query
 * parameters or a POST with a multipart body, returning the outcome as a ServiceResult. Every call
 * is wrapped in Task.Run. The methods share no state and can be called in any order.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Maintenance.Models;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceService : IMaintenanceService
    {
        /// <summary>
        /// Booleans go through ToString, so the query carries "True" or "False". Page defaults to 0
        /// when omitted.
        /// </summary>
        public Task<ServiceResult<List<MaintenanceDto>>> GetMaintenances(bool isCompleted, bool isOnlyAssigned, int page = 0) => Task.Run(() => new ApiCallerBuilder<List<MaintenanceDto>>("api/maintenance/list")
            .UseFallBackPolicy()
            .UseRetryPolicy()
            .GetAsync(new ApiParameter("isCompleted", isCompleted.ToString()),
                    new ApiParameter("isOnlyAssigned", isOnlyAssigned.ToString()),
                    new ApiParameter("page", page.ToString()),
                    new ApiParameter("api-version", "1.2")));

        /// <summary>
        /// externalId is appended as given as the last path segment, so an empty id requests
        /// "api/maintenance/v2/".
        /// </summary>
        public Task<ServiceResult<MaintenanceDetailDto>> GetMaintenanceDetail(string externalId) => Task.Run(() => new ApiCallerBuilder<MaintenanceDetailDto>("api/maintenance/v2/" + externalId)
           .UseFallBackPolicy()
           .UseRetryPolicy()
           .GetAsync(new ApiParameter("api-version", "1.2")));

        /// <summary>
        /// Both checklist endpoints send api-version 1.1, while the maintenance endpoints send 1.2.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetCheckList() => Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/maintenance/checklist")
            .UseFallBackPolicy()
            .UseRetryPolicy()
            .GetAsync(new ApiParameter("api-version", "1.1")));

        public Task<ServiceResult<CheckListDetailDto>> GetCheckListDetail(string externalId) => Task.Run(() => new ApiCallerBuilder<CheckListDetailDto>("api/maintenance/checklist/" + externalId)
           .UseFallBackPolicy()
           .UseRetryPolicy()
           .GetAsync(new ApiParameter("api-version", "1.1")));

        public Task<ServiceResult<object>> Create(MaintenanceCreateDto maintenance) => Task.Run(() =>
        {
            // The DTO is converted to its multipart form before posting.
            MultipartMaintenanceCreateDto multipartMaintenance = new MultipartMaintenanceCreateDto(maintenance);

            // Unlike the GET calls, the version is written directly into the route's query string.
            return new ApiCallerBuilder<object>("api/maintenance?api-version=1.2")
            .UseFallBackPolicy()
            .UseRetryPolicy()
            .PostAsync(multipartMaintenance);
        });


        /// <summary>
        /// Identical to Create except that it posts to the update route.
        /// </summary>
        public Task<ServiceResult<object>> Update(MaintenanceCreateDto maintenance) => Task.Run(() =>
        {
            MultipartMaintenanceCreateDto multipartMaintenance = new MultipartMaintenanceCreateDto(maintenance);
            return new ApiCallerBuilder<object>("api/maintenance/update?api-version=1.2")
             .UseFallBackPolicy()
             .UseRetryPolicy()
             .PostAsync(multipartMaintenance);
        });
    }
}
