/*
 * Wraps the vehicle endpoints of the HTTP API. Every method except GetVehicleModelYears builds an
 * ApiCallerBuilder for a path under "api/vehicles", enables fallback and retry policies, and runs
 * the call inside Task.Run, returning its ServiceResult. GET calls for lists, single vehicles,
 * brands and models pass api-version 1.1 as an ApiParameter. POST, PUT and DELETE put it in the
 * query string, and the types and fuel-types calls send no version. GetVehicleModelYears makes no
 * request and builds its list locally.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Vehicles.Models;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Vehicles
{
    public class VehicleService : IVehicleService
    {
        /// <summary>
        /// searchText and pageNumber go out as query parameters, and pageNumber defaults to 0 and
        /// is sent as text.
        /// </summary>
        public Task<ServiceResult<List<VehicleDto>>> GetVehicles(string searchText, int pageNumber = 0)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<VehicleDto>>("api/vehicles").UseFallBackPolicy().UseRetryPolicy().GetAsync(
                    new ApiParameter("searchText", searchText),
                    new ApiParameter("pageNumber", pageNumber.ToString()),
                    new ApiParameter("api-version", "1.1")
                    );
            });
        }

        public Task<ServiceResult<VehicleDetailDto>> GetVehicle(string externalId)
        {
            return Task.Run(async () =>
            {
                // The external id is appended to the path, so it selects the resource.
                return await new ApiCallerBuilder<VehicleDetailDto>("api/vehicles/" + externalId).UseFallBackPolicy().UseRetryPolicy().GetAsync(
                    new ApiParameter("api-version", "1.1")
                    );
            });
        }

        public Task<ServiceResult<object>> CreateVehicle(VehicleCreateDto vehicle)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>("api/vehicles?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(vehicle);
            });
        }

        public Task<ServiceResult<object>> UpdateVehicle(VehicleUpdateDto vehicle)
        {
            return Task.Run(async () =>
            {
                // The DTO's own ExternalId selects the resource path, and the whole DTO is sent as
                // the PUT body.
                return await new ApiCallerBuilder<object>("api/vehicles/" + vehicle.ExternalId + "?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PutAsync(vehicle);
            });
        }

        public Task<ServiceResult<object>> DeleteVehicle(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>("api/vehicles/" + externalId + "?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().DeleteAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetVehicleTypes()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/vehicles/types").UseFallBackPolicy().UseRetryPolicy().GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetVehicleModelYears()
        {
            // Years run from 1950 through the current year inclusive. Each Id is the year minus
            // 1949, so 1950 gets Id 1 and 2000 gets Id 51.
            return Task.Run(() => {
                var modelYears = new List<KeyValueDto>();

                for (int i = 1950; i <= DateTime.Now.Year; i++)
                {
                    var modelYear = new KeyValueDto()
                    {
                        Id = i - 1950 + 1,
                        Value = i.ToString()
                    };

                    modelYears.Add(modelYear);
                    // Sorting is descending by ordinal string comparison. All values are
                    // four-digit years, so text order matches numeric order, and the finished list
                    // runs newest first with Ids falling from first to last.
                    modelYears.Sort((x, y) => string.Compare(y.Value, x.Value, StringComparison.Ordinal));
                }

                // This result always reports success because nothing goes over the network.
                return new ServiceResult<List<KeyValueDto>>()
                {
                    Data = modelYears,
                    Success = true
                };

            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetVehicleBrands()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/vehicles/brands").UseFallBackPolicy().UseRetryPolicy().GetAsync(
                    new ApiParameter("api-version", "1.1")
                    );
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetVehicleModels(string externalId)
        {
            return Task.Run(async () =>
            {
                // The given external id is placed in the path, so the returned models are limited
                // to it.
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/vehicles/models/" + externalId).UseFallBackPolicy().UseRetryPolicy().GetAsync(
                    new ApiParameter("api-version", "1.1")
                    );
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetVehicleFuelTypes()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/vehicles/fuel-types").UseFallBackPolicy().UseRetryPolicy().GetAsync();
            });
        }

    }
}
