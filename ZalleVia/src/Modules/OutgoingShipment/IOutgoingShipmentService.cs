/*
 * Declares the asynchronous outgoing shipment contract. It uses the same filter parameters and
 * ShipmentDto list item as the incoming contract, but has its own detail DTO and no company or
 * type lookups.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Modules.OutgoingShipment.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.OutgoingShipment
{
    public interface IOutgoingShipmentService
    {
        Task<ServiceResult<List<ShipmentDto>>> GetOutgoingShipments(DateTime? startDate, DateTime? endDate, string personExternalId, int? status, string searchText, int pageNumber = 0);
        Task<ServiceResult<List<KeyValueDto>>> GetOutgoingShipmentStatuses();
        Task<ServiceResult<OutgoingShipmentDetailDto>> GetOutgoingShipment(string shipmentId);
        Task<ServiceResult<object>> CreateOutgoingShipment(OutgoingShipmentDetailDto outgoingShipment);
        Task<ServiceResult<object>> UpdateOutgoingShipment(OutgoingShipmentDetailDto outgoingShipment);
        /// <summary>
        /// Deletion takes a plain shipment id string and returns an untyped object payload.
        /// </summary>
        Task<ServiceResult<object>> DeleteOutgoingShipment(string shipmentId);
    }
}
