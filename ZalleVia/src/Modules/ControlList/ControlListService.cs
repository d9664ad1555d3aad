/*
 * Wraps the control-list REST endpoints, one method per call. Each method builds an
 * ApiCallerBuilder for its route, adds fallback and retry policies and runs the request inside
 * Task.Run, returning a ServiceResult. The API version 1.1 is passed as a parameter on reads and
 * in the query string on writes.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.ControlList.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.ControlList
{
    public class ControlListService : IControlListService
    {
        /// <summary>
        /// page defaults to 0 and is sent as text beside the search term.
        /// </summary>
        public Task<ServiceResult<List<ControlListDto>>> GetControlLists(string searchText, int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<ControlListDto>>("api/control-lists", null)
                              .UseFallBackPolicy()
                              .UseRetryPolicy()
                              .GetAsync(
                              new ApiParameter("search", searchText),
                              new ApiParameter("page", page.ToString()),
                              new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// externalId becomes a path segment of the route.
        /// </summary>
        public Task<ServiceResult<ControlListDetailDto>> GetControlList(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ControlListDetailDto>("api/control-lists/" + externalId, null)
                              .UseFallBackPolicy()
                              .UseRetryPolicy()
                              .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<object>> CreateControlList(ControlListPostDto controlList)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/control-lists?api-version=1.1", null)
               .UseFallBackPolicy()
               .UseRetryPolicy()
               .PostAsync(controlList);
            });
        }

        /// <summary>
        /// PUT goes to the collection route with no id in the path; the whole detail object is the
        /// body.
        /// </summary>
        public Task<ServiceResult<object>> UpdateControlList(ControlListDetailDto controlList)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/control-lists?api-version=1.1", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PutAsync(controlList);
            });
        }

        /// <summary>
        /// The id goes in the path, with the version appended as a query string.
        /// </summary>
        public Task<ServiceResult<object>> DeleteControlList(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/control-lists/" + externalId + "?api-version=1.1", null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .DeleteAsync();
            });
        }
    }
}
