/*
 * Tour states, with None as the zero default value.
 */
namespace ZalleVia.Modules.Tours.Models
{
    public enum TourStatus
    {
        None = 0,
        Complete = 1,
        NotComplete = 2,
        InProgress = 3,
        DelayedTour = 4,
    }
}
