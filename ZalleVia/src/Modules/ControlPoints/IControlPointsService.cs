/*
 * Async contract for control points: listing by search text and page, reading one point or its
 * activity, and creating, updating and deleting. Every result is wrapped in a ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.ControlPoints.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.ControlPoints
{
    public interface IControlPointsService
    {
        Task<ServiceResult<List<ControlPointDto>>> GetControlPoints(string searchText, int page = 0);
        Task<ServiceResult<ControlPointDetailDto>> GetControlPoint(string externalId);
        Task<ServiceResult<ControlPointActivityDto>> GetControlPointActivity(string externalId);
        Task<ServiceResult<object>> CreateControlPoint(ControlPointDetailDto controlPoint);
        Task<ServiceResult<object>> UpdateControlPoint(ControlPointDetailDto controlPoint);
        /// <summary>
        /// Deletion takes a parameter named id, while the other single-item calls take externalId.
        /// </summary>
        Task<ServiceResult<object>> DeleteControlPoint(string id);
    }
}
