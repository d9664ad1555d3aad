/*
 * Implements the tour operations in two ways. Server data comes through API calls built with
 * fallback and retry policies, and tour info is kept in a local cache keyed by tour id. Each
 * method runs its work through Task.Run and returns the resulting ServiceResult. StartTour posts
 * to the security tours endpoint and FinishTour sends a PUT to that same endpoint. Between the
 * two, SaveTourInfo, GetTourInfo and DeleteTourInfo keep the in-progress tour in the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using Xamarin.Essentials;

namespace ZalleVia.Modules.Tours
{
    public class ToursService : IToursService
    {
        public Task<ServiceResult<List<TourDto>>> GetTours(string employeeExternalId, string tourRouteExternalId, int? status, DateTime? startDate, DateTime? endDate, string searchText, int pageNumber = 0)
        {
            return Task.Run(() =>
            {
                var api = new ApiCallerBuilder<List<TourDto>>("api/securitytourlist")
                    .UseFallBackPolicy()
                    .UseRetryPolicy();
                // Every filter parameter is sent, even when unset. A null status gives an empty
                // stateId string. Each date becomes either null or a universal-time string through
                // ToUniversalTimeString.
                return api.GetAsync(new ApiParameter("employeeExternalId", employeeExternalId),
                    new ApiParameter("tourRouteExternalId", tourRouteExternalId),
                    new ApiParameter("stateId", status.ToString()),
                    new ApiParameter("startDate", startDate?.ToUniversalTimeString()),
                    new ApiParameter("endDate", endDate?.ToUniversalTimeString()),
                    new ApiParameter("text", searchText),
                    new ApiParameter("page", pageNumber.ToString()),
                    new ApiParameter("api-version", "1.2"));
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetTourStatuses()
        {
            return Task.Run(() =>
            {
                var api = new ApiCallerBuilder<List<KeyValueDto>>("api/securitytourlist/states")
                    .UseFallBackPolicy()
                    .UseRetryPolicy().GetAsync();
                return api;
            });
        }

        public Task<ServiceResult<TourRoutePreviewDto>> GetTourPreview(string tourId)
        {
            return Task.Run(() =>
            {
                var api = new ApiCallerBuilder<TourRoutePreviewDto>($"api/tourRoutes/{tourId}/detail")
                    .UseFallBackPolicy()
                    .UseRetryPolicy().GetAsync();
                return api;
            });
        }

        public Task<ServiceResult<TourInfoDto>> StartTour(string routeExternalId)
        {
            return Task.Run(() =>
            {
                // The body property name securityPointExternaId is serialized exactly as spelled,
                // so renaming it changes the request.
                var api = new ApiCallerBuilder<TourInfoDto>("api/securitytours?api-version=1.2")
                    .UseFallBackPolicy()
                    .UseRetryPolicy().PostAsync(new {securityPointExternaId = routeExternalId});
                return api;
            });
        }

        public Task<ServiceResult<TourInfoDto>> GetTourInfo(string id)
        {
            return Task.Run(async () =>
            {
                // Looks up the key CacheKeys.Tour plus "_" plus id. A miss returns a failed result
                // with a localized message instead of a null Data.
                var result = await CacheHelper.GetAsync<TourInfoDto>(CacheKeys.Tour + "_" + id);
                if (result == null)
                    return new ServiceResult<TourInfoDto>
                        {Success = false, Message = AppResources.TourService_TurDetayiBulunamadi};

                return new ServiceResult<TourInfoDto> {Success = true, Data = result};
            });
        }

        public Task<ServiceResult<bool>> SaveTourInfo(TourInfoDto tourInfo)
        {
            return Task.Run(async () =>
            {
                // The entry lives for one and a half times the tour's Interval in minutes, so an
                // Interval of 20 keeps it for 30 minutes. The key must match the one GetTourInfo
                // and DeleteTourInfo build.
                await CacheHelper.Set(CacheKeys.Tour + "_" + tourInfo.ExternalId, tourInfo,
                    TimeSpan.FromMinutes(tourInfo.Interval * 1.5));
                return new ServiceResult<bool>
                    {Success = true, Data = true};
            });
        }

        public Task<ServiceResult<bool>> DeleteTourInfo(string id)
        {
            return Task.Run(async () =>
            {
                // Removes the cache entry for that id and always reports success.
                await CacheHelper.Invalidate<TourInfoDto>(CacheKeys.Tour + "_" + id);
                return new ServiceResult<bool>
                    {Success = true, Data = true};
            });
        }

        public Task<ServiceResult<string>> FinishTour(TourInfoDto tourInfo)
        {
            return Task.Run(() =>
            {
                // Sends the tour's ToPost form with a PUT to the same endpoint that StartTour
                // posts to.
                var api = new ApiCallerBuilder<string>("api/securitytours?api-version=1.2")
                    .UseFallBackPolicy()
                    .UseRetryPolicy().PutAsync(tourInfo.ToPost());
                return api;
            });
        }

        public Task<ServiceResult<object>> UploadControlPointImages(string securityTourId,
            ControlPointImageDto controlPointImages)
        {
            return Task.Run(() =>
            {
                // Uploads the images per security tour with a PUT, using the DTO as the request
                // body.
                var api = new ApiCallerBuilder<object>($"api/securitytours/{securityTourId}/controlpoints/images?api-version=1.2")
                    .UseFallBackPolicy()
                    .UseRetryPolicy().PutAsync(controlPointImages);
                return api;
            });
        }

        public Task<ServiceResult<TourDetailDto>> GetTourDetail(string tourId)
        {
            return Task.Run(() =>
            {
                var api = new ApiCallerBuilder<TourDetailDto>($"api/securitytourlist/{tourId}/securitytourlistdetail")
                    .UseFallBackPolicy()
                    .UseRetryPolicy();
                // Calls this endpoint with api-version 1.1, unlike the 1.2 used by the other
                // versioned calls.
                return api.GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
