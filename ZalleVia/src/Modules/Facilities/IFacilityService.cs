/*
 * Declares an asynchronous facility list call and an enum for open and closed facility status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Facilities
{
    public interface IFacilityService
    {
        Task<ServiceResult<List<FacilityDto>>> GetFacilityList();
    }
}

namespace ZalleVia.Modules.Facilities
{
    public enum FacilityStatusType
    {
        OpenFacility = 1,
        /// <summary>
        /// CloseFacility is 0, so an unset FacilityStatusType reads as CloseFacility.
        /// </summary>
        CloseFacility = 0
    };

}
