/*
 * Declares asynchronous fault-record operations. They list faults page by page, filtered by
 * completion and by creator, and look a fault up by external id. They give statuses and priorities
 * as key-value pairs, and save, update and delete faults.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Fault.Models;

namespace ZalleVia.Modules.Fault
{
    public interface IFaultService
    {
        Task<ServiceResult<List<FaultDto>>> GetFaults(bool isCompleted, bool isOnlyCreatedByMe, int page = 0);

        Task<ServiceResult<FaultDetailDto>> GetFaultsById(string externalId);
        Task<ServiceResult<List<KeyValueDto>>> GetFaultStatuses();
        Task<ServiceResult<List<KeyValueDto>>> GetFaultPriorities();
        /// <summary>
        /// SaveFault and UpdateFault take the same FaultCreateDto type.
        /// </summary>
        Task<ServiceResult<object>> SaveFault(FaultCreateDto fault);
        Task<ServiceResult<object>> UpdateFault(FaultCreateDto fault);
        Task<ServiceResult<object>> DeleteFault(string externalId);
    }
}
