/*
 * Declares asynchronous tour operations: a filtered, paged tour list, a status lookup, a route
 * preview, starting a tour from a route external id, and reading, saving and deleting tour info.
 * It also covers finishing a tour, detail lookup and uploading control point images. TourInfoDto
 * is the shared shape returned by StartTour and GetTourInfo and passed to SaveTourInfo and
 * FinishTour.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Tours.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Tours
{
    public interface IToursService
    {

        Task<ServiceResult<List<TourDto>>> GetTours(string personnelExternalId, string tourRouteId, int? status, DateTime? startDate, DateTime? endDate, string searchText, int pageNumber = 0);

        Task<ServiceResult<List<KeyValueDto>>> GetTourStatuses();

        Task<ServiceResult<TourRoutePreviewDto>> GetTourPreview(string tourId);

        Task<ServiceResult<TourInfoDto>> StartTour(string routeExternalId);

        Task<ServiceResult<TourInfoDto>> GetTourInfo(string id);

        Task<ServiceResult<bool>> SaveTourInfo(TourInfoDto tourInfo);

        Task<ServiceResult<bool>> DeleteTourInfo(string tourId);

        Task<ServiceResult<string>> FinishTour(TourInfoDto tourInfo);

        Task<ServiceResult<TourDetailDto>> GetTourDetail(string tourId);

        Task<ServiceResult<object>> UploadControlPointImages(string securityTourId, ControlPointImageDto controlPointImages);
    }
}
