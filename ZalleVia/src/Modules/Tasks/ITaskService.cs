/*
 * Declares the asynchronous task operations: a filtered, paged list, detail lookup by external id,
 * and create, update and delete. It also declares lookup lists for statuses, priorities, agenda
 * visibilities, periods and reminder intervals, and email and phone queries by profile external
 * id. Every call returns its payload inside a ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Tasks.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Tasks
{
    public interface ITaskService
    {
        /// <summary>
        /// The status filter is a nullable int, not a TaskStatus value, and page has no default.
        /// </summary>
        Task<ServiceResult<List<TaskDto>>> GetTasks(DateTime? beginTimeStart, DateTime? beginTimeEnd, int? status, string searchText, int page);

        Task<ServiceResult<TaskDetailDto>> GetTaskDetail(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetStatuses();

        Task<ServiceResult<List<KeyValueDto>>> GetPriorities();

        Task<ServiceResult<List<KeyValueDto>>> GetAgendaVisibilities();

        Task<ServiceResult<List<KeyValueDto>>> GetPeriods();

        Task<ServiceResult<List<KeyValueDto>>> GetReminderIntervals();

        Task<ServiceResult<string>> GetEmail(string profileExternalId);

        Task<ServiceResult<string>> GetPhone(string profileExternalId);

        Task<ServiceResult<object>> CreateTask(TaskDetailDto task);

        Task<ServiceResult<object>> UpdateTask(TaskDetailDto task);

        Task<ServiceResult<object>> DeleteTask(string externalId);
    }
}
