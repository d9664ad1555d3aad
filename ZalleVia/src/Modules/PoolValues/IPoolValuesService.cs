/*
 * Declares the asynchronous pool value contract: a paged list, a single value by external id,
 * facility and measurement lookups, and create, update and delete, each wrapped in a
 * ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.PoolValues.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.PoolValues
{
    public interface IPoolValuesService
    {
        /// <summary>
        /// Only a page number is taken, 0 by default, with no search text, unlike the shipment and
        /// meter reading lists.
        /// </summary>
        Task<ServiceResult<List<PoolValueDto>>> GetPoolValues(int page = 0);
        Task<ServiceResult<PoolValueDetailDto>> GetPoolValue(string externalId);
        Task<ServiceResult<List<PoolFacilityDto>>> GetFacilities();
        Task<ServiceResult<List<MeasurementDto>>> GetMeasurements();
        Task<ServiceResult<object>> CreatePoolValue(PoolValueDetailDto poolValue);
        Task<ServiceResult<object>> UpdatePoolValue(PoolValueDetailDto poolValue);
        Task<ServiceResult<object>> DeletePoolValue(string id);
    }
}
