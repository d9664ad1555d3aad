/*
 * Wraps the control point endpoints of the remote API as task-returning calls that keep no state
 * between calls. Each method builds an ApiCallerBuilder for one route, adds the fallback policy
 * and then the retry policy, and sends one GET, POST, PUT or DELETE. Callers read Success and Data
 * from the returned ServiceResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.ControlPoints.Models;

namespace ZalleVia.Modules.ControlPoints
{
    public class ControlPointsService : IControlPointsService
    {
        /// <summary>
        /// The search text and page number are sent as query parameters. The view model passes its
        /// current page, so each call returns one slice of the list.
        /// </summary>
        public Task<ServiceResult<List<ControlPointDto>>> GetControlPoints(string searchText, int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<ControlPointDto>>("api/controlpoints")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(
                    new ApiParameter("search", searchText),
                    new ApiParameter("page", page.ToString()),
                    new ApiParameter("api-version","1.1")
                );
            });
        }

        public Task<ServiceResult<ControlPointDetailDto>> GetControlPoint(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ControlPointDetailDto>($"api/controlpoints/{externalId}")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(
                    new ApiParameter("api-version", "1.1")
                );
            });
        }

        public Task<ServiceResult<ControlPointActivityDto>> GetControlPointActivity(string externalId)
        {
            return Task.Run(() =>
            {
                // Activity for one control point is read from the security tour list route, keyed
                // by the same external id, not from the control points route.
                return new ApiCallerBuilder<ControlPointActivityDto>($"api/securitytourlist/{externalId}/controlpointsdetail")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(
                    new ApiParameter("api-version", "1.1")
                );
            });
        }

        public Task<ServiceResult<object>> CreateControlPoint(ControlPointDetailDto controlPoint)
        {
            return Task.Run(() =>
            {
                // Creation puts api-version 1.2 inside the URL, while the other calls here use
                // 1.1. The DTO is the request body and the response is typed only as object.
                return new ApiCallerBuilder<object>("api/controlpoints?api-version=1.2")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(controlPoint);
            });
        }

        public Task<ServiceResult<object>> UpdateControlPoint(ControlPointDetailDto controlPoint)
        {
            return Task.Run(() =>
            {
                // An update PUTs the whole DTO to the collection route with no id in the path, so
                // the item has to be identified by the DTO's own fields.
                return new ApiCallerBuilder<object>("api/controlpoints?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PutAsync(controlPoint);
            });
        }

        public Task<ServiceResult<object>> DeleteControlPoint(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>($"api/controlpoints/{externalId}?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .DeleteAsync();
            });
        }
    }
}
