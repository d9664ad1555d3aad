/*
 * Declares paged notification listing and the saving or removal of a push notification token, plus
 * the notification kinds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Notification
{
    public interface INotificationTokenService
    {
        Task<ServiceResult<List<NotificationDto>>> GetNotificationList(int page = 0);
        Task<ServiceResult<object>> SaveNotificationToken(string notificationToken);
        Task<ServiceResult<object>> RemoveNotificationToken(string pushNotificationToken);
    }

    /// <summary>
    /// Values are sparse (1, 2, 5, 8, 21, 22, 23) and none is 0, so an unset NotificationType
    /// matches no member.
    /// </summary>
    public enum NotificationType
    {
        NewReservation = 1,
        BankInformation = 2,
        NewPendingUser = 5,
        ReservationCancellation = 8,
        TicketInformation = 21,
        MaintenanceRecord = 22,
        FaultRecord=23
    }
}
