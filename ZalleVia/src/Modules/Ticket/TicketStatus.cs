/*
 * Ticket states numbered 1 to 11; no member is 0, so a default value matches none.
 */
namespace ZalleVia.Modules.Ticket
{
    public enum TicketStatus
    {
        Pending = 1,
        Checking = 2,
        Deferred = 3,
        Completed = 4,
        Rejected = 5,
        Delivered = 6,
        Plan = 7,
        WaitingUserResponse = 8,
        NotCompleted = 9,
        Working = 10,
        NotCovered = 11
    }
}
