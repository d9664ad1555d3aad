/*
 * Wraps the incoming-shipment REST endpoints behind IIncomingShipmentService. Each method builds
 * an ApiCallerBuilder for one relative path, turns on the fallback and retry policies, and issues
 * a single GET, POST, PUT or DELETE, handing back the ServiceResult it produces. Every call runs
 * inside Task.Run, so the request starts on a thread-pool thread and the caller awaits the
 * returned task. The methods share no state. The api-version is sent either as an ApiParameter or
 * written straight into the path string.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Entities;

namespace ZalleVia.Modules.IncomingShipment
{
    public class IncomingShipmentService : BaseService, IIncomingShipmentService
    {
        /// <summary>
        /// Fetches one page of incoming shipments, filtered by an optional date range, person,
        /// status and search text; pageNumber is 0 when the caller omits it.
        /// </summary>
        public Task<ServiceResult<List<ShipmentDto>>> GetIncomingShipments(DateTime? startDate, DateTime? endDate, string personExternalId, int? status, string searchText, int pageNumber = 0)
        {
            return Task.Run(async () =>
                {
                    return await new ApiCallerBuilder<List<ShipmentDto>>("api/shipments/incomings")
                                          .UseFallBackPolicy()
                                          .UseRetryPolicy()
                                          .GetAsync(new ApiParameter("personExternalId", personExternalId),
                                                    new ApiParameter("status", status.ToString()),
                                                    new ApiParameter("startDate", startDate?.ToUniversalTimeString()),
                                                    new ApiParameter("endDate", endDate?.ToUniversalTimeString()),
                                                    new ApiParameter("searchText", searchText),
                                                    new ApiParameter("pageNumber", pageNumber.ToString()),
                                                    new ApiParameter("api-version", "1.1"));
                });
        }

        /// <summary>
        /// Returns the status list as key-value pairs and sends no api-version parameter, unlike
        /// the list and detail calls.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetIncomingShipmentStatuses()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/shipments/incomings/statuses")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<IncomingShipmentDetailDto>> GetIncomingShipment(string shipmentExternalId)
        {
            return Task.Run(async () =>
            {
                // The external id is appended to the path as given, and the detail call requests
                // version 1.2 while the list call requests 1.1.
                return await new ApiCallerBuilder<IncomingShipmentDetailDto>("api/shipments/incomings/" + shipmentExternalId)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version","1.2"));
            });
        }

        public Task<ServiceResult<List<ShipmentCompanyDto>>> GetShipmentCompanies()
        {
            return Task.Run(async () =>
            {
                // Returns the shipping company list, requesting version 1.1.
                return await new ApiCallerBuilder<List<ShipmentCompanyDto>>("api/shipments/companies")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version","1.1"));
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetShipmentTypes()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/shipments/types")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        /// <summary>
        /// Creates a shipment by posting the whole detail DTO as the body; the version sits in the
        /// URL query string rather than in an ApiParameter.
        /// </summary>
        public Task<ServiceResult<object>> CreateIncomingShipment(IncomingShipmentDetailDto incomingShipment)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>("api/shipments/incomings?api-version=1.2")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(incomingShipment);
            });
        }

        public Task<ServiceResult<object>> UpdateIncomingShipment(IncomingShipmentDetailDto incomingShipment)
        {
            return Task.Run(async () =>
            {
                // Uses the same URL as creation, so only the PUT verb tells the two apart; the URL
                // carries no shipment id.
                return await new ApiCallerBuilder<object>("api/shipments/incomings?api-version=1.2")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(incomingShipment);
            });
        }

        public Task<ServiceResult<object>> DeleteIncomingShipment(string shipmentExternalId)
        {
            return Task.Run(async () =>
            {
                // Deletion puts the id in the path and version 1.1 in the query string, and sends
                // no body.
                return await new ApiCallerBuilder<object>("api/shipments/incomings/" + shipmentExternalId + "?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DeleteAsync();
            });
        }
    }
}
