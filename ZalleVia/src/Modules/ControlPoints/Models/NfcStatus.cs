/*
 * NFC states for a control point. NfcStatusColorConverter colors only Read differently.
 */
namespace ZalleVia.Modules.ControlPoints.Models
{
    public enum NfcStatus
    {
        NotSet = 0,
        Read = 1,
        Unread = 2,
        TourStart = 3,
        TourEnd = 4,
        TourPerson = 5,
        NotComplete = 6,

    }
}
