/*
 * Wraps the outgoing-shipment endpoints of the REST API. Each method builds an ApiCallerBuilder
 * with fallback and retry policies, runs the call inside Task.Run, and returns the resulting
 * ServiceResult to callers such as the shipment form.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Modules.OutgoingShipment.Models;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.OutgoingShipment
{
	public class OutgoingShipmentService : BaseService, IOutgoingShipmentService
	{
		/// <summary>
		/// A null status turns into an empty string through ToString(), null dates are passed as
		/// null, and set dates go through ToUniversalTimeString; pageNumber defaults to 0.
		/// </summary>
		public Task<ServiceResult<List<ShipmentDto>>> GetOutgoingShipments(DateTime? startDate, DateTime? endDate, string personExternalId, int? status, string searchText, int pageNumber = 0)
		{
			return Task.Run(async () =>
			{
				return await new ApiCallerBuilder<List<ShipmentDto>>("api/shipments/outgoings")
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

		public Task<ServiceResult<List<KeyValueDto>>> GetOutgoingShipmentStatuses()
		{
			return Task.Run(async () =>
			{
				return await new ApiCallerBuilder<List<KeyValueDto>>("api/shipments/outgoings/statuses")
					.UseFallBackPolicy()
					.UseRetryPolicy()
					.GetAsync();
			});
		}

		public Task<ServiceResult<OutgoingShipmentDetailDto>> GetOutgoingShipment(string shipmentExternalId)
		{
			return Task.Run(async () =>
			{
				// The API version is sent as a parameter here, while create, update and delete put
				// it in the query string.
				return await new ApiCallerBuilder<OutgoingShipmentDetailDto>($"api/shipments/outgoings/{shipmentExternalId}")
					.UseFallBackPolicy()
					.UseRetryPolicy()
					.GetAsync(new ApiParameter("api-version", "1.2"));
			});
		}

		/// <summary>
		/// Create and update use the same URL and differ only in verb, POST versus PUT, so the
		/// shipment is identified only by what the DTO carries.
		/// </summary>
		public Task<ServiceResult<object>> CreateOutgoingShipment(OutgoingShipmentDetailDto outgoingShipment)
		{
			return Task.Run(async () =>
			{
				return await new ApiCallerBuilder<object>($"api/shipments/outgoings?api-version=1.2")
					.UseFallBackPolicy()
					.UseRetryPolicy()
					.PostAsync(outgoingShipment);
			});
		}

		public Task<ServiceResult<object>> UpdateOutgoingShipment(OutgoingShipmentDetailDto outgoingShipment)
		{
			return Task.Run(async () =>
			{
				return await new ApiCallerBuilder<object>($"api/shipments/outgoings?api-version=1.2")
					.UseFallBackPolicy()
					.UseRetryPolicy()
					.PutAsync(outgoingShipment);
			});
		}

		public Task<ServiceResult<object>> DeleteOutgoingShipment(string shipmentExternalId)
		{
			return Task.Run(async () =>
			{
				// Uses version 1.1, unlike the 1.2 used to fetch, create and update a single
				// shipment.
				return await new ApiCallerBuilder<object>($"api/shipments/outgoings/{shipmentExternalId}?api-version=1.1")
					.UseFallBackPolicy()
					.UseRetryPolicy()
					.DeleteAsync();
			});
		}
	}
}
