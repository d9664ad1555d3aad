/*
 * Wraps each reservation endpoint in a method that builds an ApiCallerBuilder for a relative path,
 * turns on its fallback and retry policies, and issues one GET or POST. Read calls pass their
 * filters and api-version 1.1 as ApiParameter values, while write calls put the version inside the
 * path string and send a single payload. The service keeps no state between calls, so the methods
 * can be called in any order and independently of each other.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationService : BaseService, IReservationService
    {
        /// <summary>
        /// isPending is sent as bool.ToString(), which gives "True" or "False". page defaults to 0
        /// and is sent as its decimal text, so page 2 is sent as "2".
        /// </summary>
        public Task<ServiceResult<List<ReservationDto>>> GetReservations(bool isPending = false, int page = 0)
        {
            // Task.Run given a lambda that returns a Task uses the unwrapping overload. The
            // returned task therefore completes when GetAsync finishes, not when it starts, and
            // the builder chain itself runs on a thread-pool thread.
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<ReservationDto>>("api/reservation")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("isPending", isPending.ToString()),
                                new ApiParameter("page", page.ToString()),
                                new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<ReservationDto>> GetReservation(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ReservationDto>("api/reservation/byExternalId")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("externalId", externalId),
                                new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The count uses the same isPending filter as GetReservations, so both calls can be made
        /// with one flag to pair a page with its total.
        /// </summary>
        public Task<ServiceResult<int>> GetReservationCount(bool isPending = false)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<int>("api/reservation/count")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("isPending", isPending.ToString()),
                                new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// Only the current external id and the isPending flag are sent, so which reservation
        /// counts as next is decided by the endpoint, not by this client.
        /// </summary>
        public Task<ServiceResult<ReservationDto>> GetNextReservation(string currentReservationExternalId, bool isPending = false)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ReservationDto>("api/reservation/next")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("currentReservationExternalId", currentReservationExternalId),
                                    new ApiParameter("isPending", isPending.ToString()),
                                    new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<ReservationDto>> GetPreviousReservation(string currentReservationExternalId, bool isPending = false)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ReservationDto>("api/reservation/previous")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("currentReservationExternalId", currentReservationExternalId),
                                    new ApiParameter("isPending", isPending.ToString()),
                                    new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The external id string itself is the POST payload. api-version is written into the path
        /// because PostAsync here receives only that payload and no ApiParameter list.
        /// </summary>
        public Task<ServiceResult<ReservationMessageData>> ApproveReservation(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ReservationMessageData>("api/reservation/approve?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(externalId);
            });
        }

        /// <summary>
        /// This mirrors ApproveReservation but calls the reject endpoint, and it also returns
        /// ReservationMessageData.
        /// </summary>
        public Task<ServiceResult<ReservationMessageData>> RejectedReservation(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<ReservationMessageData>("api/reservation/reject?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(externalId);
            });
        }

        /// <summary>
        /// The result is typed as object, so callers get a ServiceResult but no typed data back
        /// from the notification endpoint.
        /// </summary>
        public Task<ServiceResult<object>> SendReservationResultMessage(ReservationNotificationDto dto)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/reservation/notification?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(dto);
            });
        }
    }
}
