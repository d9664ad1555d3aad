/*
 * Wraps the tour route REST endpoints for listing, detail, create, update and delete. Each call is
 * built with ApiCallerBuilder using the fallback and retry policies. Every method wraps the
 * builder call in Task.Run, so the request starts on the thread pool and the returned task
 * completes with the ServiceResult. The reads pass the API version as a parameter, while the
 * writes put it into the URL query string.
 */
namespace ZalleVia.Modules.TourRoutes
{
    #region Using Directives
    using System.Threading.Tasks;
    using ZalleVia.Core.Service;
    using ZalleVia.Helper;
    using ZalleVia.Modules.Tours.Models;
    using System.Collections.Generic;
    using ZalleVia.Modules.TourRoutes.Models;
    #endregion

    public class TourRoutesService : ITourRoutesService
    {


        /// <summary>
        /// Requests one page of route summaries filtered by text. The page number is sent in string
        /// form, so page 2 goes out as "2".
        /// </summary>
        public Task<ServiceResult<List<ControlPointDto>>> GetTourRoutes(string text, int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<ControlPointDto>>("api/tourRoutes")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("text", text), new ApiParameter("page", page.ToString()), new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<TourRouteDetailDto>> GetTourRouteDetail(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TourRouteDetailDto>($"api/tourRoutes/{externalId}/detail")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }


        /// <summary>
        /// Create and update use the same URL. The update body carries ExternalId to identify the
        /// route.
        /// </summary>
        public Task<ServiceResult<string>> CreateTourRoute(TourRoutePostDto tourRoute)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>("api/tourRoutes?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(tourRoute);
            });
        }

        /// <summary>
        /// Sends PUT to the collection URL rather than to a path for one route.
        /// </summary>
        public Task<ServiceResult<string>> UpdateTourRoute(TourRoutePutDto tourRoute)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>("api/tourRoutes?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(tourRoute);
            });
        }

        public Task<ServiceResult<string>> DeleteTourRoute(string externalId)
        {
            return Task.Run(() =>
            {
                // Delete is the only write that puts the route id into the path, next to the
                // version query.
                return new ApiCallerBuilder<string>($"api/tourRoutes/{externalId}?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DeleteAsync();
            });
        }

    }
}
