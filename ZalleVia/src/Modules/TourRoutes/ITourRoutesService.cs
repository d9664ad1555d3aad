/*
 * Declares asynchronous tour route operations: a searchable paged list of ControlPointDto items,
 * detail by external id, and create, update and delete, each returning a string payload in a
 * ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.TourRoutes.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.TourRoutes
{
    public interface ITourRoutesService
    {

        Task<ServiceResult<List<ControlPointDto>>> GetTourRoutes(string searchText, int page = 0);

        Task<ServiceResult<TourRouteDetailDto>> GetTourRouteDetail(string externalId);

        Task<ServiceResult<string>> CreateTourRoute(TourRoutePostDto tourRoute);

        Task<ServiceResult<string>> UpdateTourRoute(TourRoutePutDto tourRoute);

        Task<ServiceResult<string>> DeleteTourRoute(string externalId);
    }
}
