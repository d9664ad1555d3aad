/*
 * Declares the asynchronous tour operations the app uses. They cover querying and paging tours,
 * and reading statuses, previews and details. They also start and finish a tour on the server,
 * upload control point images, and keep an in-progress tour's info locally. Each operation returns
 * a ServiceResult that wraps its data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Tours.Models;

namespace ZalleVia.Modules.Tours
{
    public interface IToursService : IServiceBase
    {
        /// <summary>
        /// pageNumber has no default here, so every call made through the interface must pass it.
        /// </summary>
        Task<ServiceResult<List<TourDto>>> GetTours(string employeeExternalId, string tourRouteExternalId, int? status,
            DateTime? startDate, DateTime? endDate, string searchText, int pageNumber);
        Task<ServiceResult<List<KeyValueDto>>> GetTourStatuses();
        Task<ServiceResult<TourRoutePreviewDto>> GetTourPreview(string tourId);
        Task<ServiceResult<TourInfoDto>> StartTour(string routeExternalId);
        Task<ServiceResult<TourInfoDto>> GetTourInfo(string id);
        Task<ServiceResult<bool>> SaveTourInfo(TourInfoDto tourInfo);
        Task<ServiceResult<bool>> DeleteTourInfo(string id);
        Task<ServiceResult<string>> FinishTour(TourInfoDto tourInfo);
        Task<ServiceResult<object>> UploadControlPointImages(string securityTourId, ControlPointImageDto controlPointImages);
        Task<ServiceResult<TourDetailDto>> GetTourDetail(string tourId);
    }
}
