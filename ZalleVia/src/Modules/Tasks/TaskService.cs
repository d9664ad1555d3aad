/*
 * Client-side gateway to the task REST endpoints: each method builds an ApiCallerBuilder for one
 * route, chains the fallback and retry policies, then issues a single GET, POST, PUT or DELETE.
 * Every call is wrapped in Task.Run, whose Func<Task<T>> overload unwraps the inner task, so
 * callers await one task that completes when the HTTP call does. Lookup lists come back as
 * KeyValueDto pairs, and task reads and writes use TaskDetailDto. Most calls send API version 1.1,
 * either as an api-version parameter or written into the route string.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Tasks.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Tasks
{
    public class TaskService : BaseService, ITaskService
    {
        /// <summary>
        /// Sends every filter as a query parameter; the begin dates are sent day-only (yyyy-MM-dd),
        /// so any time of day is dropped, and a null date passes a null value instead of being
        /// omitted here.
        /// </summary>
        public Task<ServiceResult<List<TaskDto>>> GetTasks(DateTime? beginTimeStart, DateTime? beginTimeEnd, int? status, string searchText, int page)
        {
            return Task.Run(() =>
            {
                // The page number is sent as text; the server is relied on for paging, since no
                // page size is sent.
                return new ApiCallerBuilder<List<TaskDto>>("api/tasks")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("page", page.ToString()), new ApiParameter("searchText", searchText), new ApiParameter("status", status.ToString()), new ApiParameter("beginTimeStart", beginTimeStart?.ToString("yyyy-MM-dd")), new ApiParameter("beginTimeEnd", beginTimeEnd?.ToString("yyyy-MM-dd")), new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The status, priority, agenda-visibility, period and reminder-interval lookups are the
        /// same parameterless GET against different routes and pass no api-version parameter.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetStatuses()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/tasks/status")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetPriorities()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/tasks/priority")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetAgendaVisibilities()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/tasks/agenda-visibility")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetPeriods()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/tasks/period")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetReminderIntervals()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/tasks/reminder-interval")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        /// <summary>
        /// Looks up a contact value by the profile's external id; GetPhone does the same against
        /// the phone-number route.
        /// </summary>
        public Task<ServiceResult<string>> GetEmail(string profileExternalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>("api/tasks/email")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("externalId", profileExternalId), new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<string>> GetPhone(string profileExternalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>("api/tasks/phonenumber")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("externalId", profileExternalId), new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The external id is interpolated straight into the route path, so it must already be a
        /// valid path segment.
        /// </summary>
        public Task<ServiceResult<TaskDetailDto>> GetTaskDetail(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TaskDetailDto>($"api/tasks/{externalId}")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// Posts the whole detail DTO as the body; unlike update and delete, no api-version is
        /// added to the route, and the response is read as an untyped object.
        /// </summary>
        public Task<ServiceResult<object>> CreateTask(TaskDetailDto task)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/tasks")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync<TaskDetailDto>(task);
            });
        }

        /// <summary>
        /// Update sends the full detail DTO to the collection route with PUT; the api-version is
        /// part of the route string rather than a parameter.
        /// </summary>
        public Task<ServiceResult<object>> UpdateTask(TaskDetailDto task)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/tasks?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync<TaskDetailDto>(task);
            });
        }

        /// <summary>
        /// Delete addresses the task by external id in the path and takes no body.
        /// </summary>
        public Task<ServiceResult<object>> DeleteTask(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>($"api/tasks/{externalId}?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DeleteAsync();
            });
        }
    }
}
