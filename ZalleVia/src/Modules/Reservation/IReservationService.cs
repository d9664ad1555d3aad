/*
 * Declares asynchronous reservation operations. They give a paged list and a count, each
 * optionally limited to pending ones, and single lookup. They step to the next or previous
 * reservation from a given one, approve or reject with message data returned, and send the result
 * message.
 */
using ZalleVia.Core.Service;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Reservation
{
    public interface IReservationService
    {
        Task<ServiceResult<List<ReservationDto>>> GetReservations(bool isPending = false, int page = 0);
        Task<ServiceResult<ReservationDto>> GetReservation(string externalId);
        Task<ServiceResult<int>> GetReservationCount(bool isPending = false);
        Task<ServiceResult<ReservationDto>> GetNextReservation(string currentReservationExternalId, bool isPending = false);
        Task<ServiceResult<ReservationDto>> GetPreviousReservation(string currentReservationExternalId, bool isPending = false);
        Task<ServiceResult<ReservationMessageData>> ApproveReservation(string externalId);
        Task<ServiceResult<ReservationMessageData>> RejectedReservation(string externalId);
        /// <summary>
        /// Takes a ReservationNotificationDto rather than the ReservationMessageData that approval
        /// or rejection returns.
        /// </summary>
        Task<ServiceResult<object>> SendReservationResultMessage(ReservationNotificationDto dto);
    }
}
