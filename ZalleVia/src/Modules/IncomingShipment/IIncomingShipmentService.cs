/*
 * Declares the asynchronous contract for listing, reading, creating, updating and deleting
 * incoming shipments, along with lookups for statuses, companies and types. Each member wraps its
 * payload in a ServiceResult, and the write operations return an untyped object payload.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.IncomingShipment.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.IncomingShipment
{
    public interface IIncomingShipmentService
    {
        /// <summary>
        /// The date range, person and status filters are nullable, the search text is a string, and
        /// pageNumber is 0 when omitted.
        /// </summary>
        Task<ServiceResult<List<ShipmentDto>>> GetIncomingShipments(DateTime? startDate, DateTime? endDate, string personExternalId, int? status, string searchText, int pageNumber = 0);
        Task<ServiceResult<List<KeyValueDto>>> GetIncomingShipmentStatuses();
        Task<ServiceResult<IncomingShipmentDetailDto>> GetIncomingShipment(string shipmentExternalId);
        Task<ServiceResult<List<ShipmentCompanyDto>>> GetShipmentCompanies();
        Task<ServiceResult<List<KeyValueDto>>> GetShipmentTypes();
        Task<ServiceResult<object>> CreateIncomingShipment(IncomingShipmentDetailDto incomingShipment);
        Task<ServiceResult<object>> UpdateIncomingShipment(IncomingShipmentDetailDto incomingShipment);
        Task<ServiceResult<object>> DeleteIncomingShipment(string shipmentId);
    }
}
