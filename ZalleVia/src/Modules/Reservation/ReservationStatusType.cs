/*
 * Defines reservation states; Pending is 0, so an unset status reads as Pending.
 */
namespace ZalleVia.Modules.Reservation
{
    public enum ReservationStatusType
    {
        Pending = 0,
        Completed = 1,
        Rejected = 2
    }
}
