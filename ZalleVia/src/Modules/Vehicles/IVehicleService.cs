/*
 * Declares asynchronous vehicle operations: a searchable paged list, detail lookup, and create,
 * update and delete. It also declares lookup lists for types, model years, brands, models and fuel
 * types.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Vehicles.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Vehicles
{
    public interface IVehicleService
    {

        Task<ServiceResult<List<VehicleDto>>> GetVehicles(string searchText, int pageNumber = 0);

        Task<ServiceResult<VehicleDetailDto>> GetVehicle(string externalId);

        /// <summary>
        /// Create and update take separate DTO types and return an untyped object payload.
        /// </summary>
        Task<ServiceResult<object>> CreateVehicle(VehicleCreateDto vehicle);

        Task<ServiceResult<object>> UpdateVehicle(VehicleUpdateDto vehicle);

        Task<ServiceResult<object>> DeleteVehicle(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetVehicleTypes();

        Task<ServiceResult<List<KeyValueDto>>> GetVehicleModelYears();

        Task<ServiceResult<List<KeyValueDto>>> GetVehicleBrands();

        /// <summary>
        /// Unlike the other lookups, this one takes an external id argument.
        /// </summary>
        Task<ServiceResult<List<KeyValueDto>>> GetVehicleModels(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetVehicleFuelTypes();
    }
}
