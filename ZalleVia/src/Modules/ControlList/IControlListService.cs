/*
 * Async contract for control lists, where each call returns its payload wrapped in a
 * ServiceResult. Lists are fetched by search text and page, and single lists by external id.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.ControlList.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.ControlList
{
    public interface IControlListService
    {
        Task<ServiceResult<List<ControlListDto>>> GetControlLists(string searchText, int page = 0);
        Task<ServiceResult<ControlListDetailDto>> GetControlList(string externalId);
        /// <summary>
        /// Create takes a separate post DTO, while update takes the full detail DTO.
        /// </summary>
        Task<ServiceResult<object>> CreateControlList(ControlListPostDto controlList);
        Task<ServiceResult<object>> UpdateControlList(ControlListDetailDto controlList);
        Task<ServiceResult<object>> DeleteControlList(string externalId);
    }
}
