/*
 * Calls the fault REST routes. Each method builds an ApiCallerBuilder for one route, chains the
 * same fallback and retry policy calls, and awaits a GET or POST that returns a ServiceResult.
 * Every call runs inside Task.Run, so the request starts on a thread-pool thread. The methods
 * share no state and can be called in any order.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Fault.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Fault
{
    public class FaultService : BaseService, IFaultService
    {
        /// <summary>
        /// The two flags are sent as Boolean.ToString text, so true becomes "True". The page number
        /// is also sent as a string and defaults to 0.
        /// </summary>
        public async Task<ServiceResult<List<FaultDto>>> GetFaults(bool isCompleted, bool isOnlyCreatedByMe, int page = 0)
        {
            return await Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<FaultDto>>("api/fault/list") .UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("isCompleted", isCompleted.ToString()), new ApiParameter("isOnlyCreatedByMe", isOnlyCreatedByMe.ToString()), new ApiParameter("page", page.ToString()), new ApiParameter("api-version","1.2"));
            });
        }
        /// <summary>
        /// The external id is appended as a raw path segment, so "abc" requests "api/fault/abc",
        /// with api-version 1.2 passed as a parameter.
        /// </summary>
        public async Task<ServiceResult<FaultDetailDto>> GetFaultsById(string externalId)
        {
            return await Task.Run(async () =>
            {
                return await new ApiCallerBuilder<FaultDetailDto>("api/fault/" + externalId).UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.2"));
            });
        }
        /// <summary>
        /// Requests the types route with no parameters, unlike the list and detail calls.
        /// </summary>
        public async Task<ServiceResult<List<KeyValueDto>>> GetFaultStatuses()
        {
            return await Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/fault/types").UseFallBackPolicy().UseRetryPolicy().GetAsync();
            });
        }
        public async Task<ServiceResult<List<KeyValueDto>>> GetFaultPriorities()
        {
            return await Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/fault/priorities").UseFallBackPolicy().UseRetryPolicy().GetAsync();
            });
        }
        public async Task<ServiceResult<object>> SaveFault(FaultCreateDto fault)
        {
            return await Task.Run(async () =>
            {
                // Save and update wrap the same FaultCreateDto in MultipartFaultCreateDto and
                // differ only in the route they post to.
                var formData = new MultipartFaultCreateDto(fault);
                return await new ApiCallerBuilder<object>("api/fault?api-version=1.2").UseFallBackPolicy().UseRetryPolicy().PostAsync(formData);
            });
        }

        public async Task<ServiceResult<object>> UpdateFault(FaultCreateDto fault)
        {
            return await Task.Run(async () =>
            {
                var formData = new MultipartFaultCreateDto(fault); 
                return await new ApiCallerBuilder<object>("api/fault/update?api-version=1.2").UseFallBackPolicy().UseRetryPolicy().PostAsync(formData);
            });
        }

        public async Task<ServiceResult<object>> DeleteFault(string externalId)
        {
            return await Task.Run(async () =>
            {
                // The id is sent in the query string, this route asks for api-version 1.1, and the
                // POST has no body.
                return await new ApiCallerBuilder<object>($"api/fault/delete?faultRecordExternalId={externalId}&api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync();
            });
        }
    }
}
