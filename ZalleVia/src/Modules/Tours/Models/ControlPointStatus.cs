/*
 * Control point states with values 0 to 7, and NotSet as the default.
 */
namespace ZalleVia.Modules.Tours.Models
{
    public enum ControlPointStatus
    {
        NotSet = 0,
        Read = 1,
        Unread = 2,
        TourStart = 3,
        TourEnd = 4,
        TourPerson = 5,
        NotComplete = 6,
        ReadWithQR = 7,
    }
}
