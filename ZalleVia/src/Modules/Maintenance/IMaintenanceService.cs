/*
 * Declares asynchronous maintenance operations. They list maintenances page by page, filtered by
 * completion and assignment, and look up a detail by external id. They give the checklist as
 * key-value pairs and a checklist's detail, and create and update records.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Maintenance.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Maintenance
{
    public interface IMaintenanceService
    {
        Task<ServiceResult<List<MaintenanceDto>>> GetMaintenances(bool isCompleted, bool isOnlyAssigned, int page = 0);
        Task<ServiceResult<MaintenanceDetailDto>> GetMaintenanceDetail(string externalId);
        Task<ServiceResult<List<KeyValueDto>>> GetCheckList();
        Task<ServiceResult<CheckListDetailDto>> GetCheckListDetail(string externalId);
        Task<ServiceResult<object>> Create(MaintenanceCreateDto create);
        /// <summary>
        /// Update takes the same MaintenanceCreateDto type as Create.
        /// </summary>
        Task<ServiceResult<object>> Update(MaintenanceCreateDto create);
    }
}
