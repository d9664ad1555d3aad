/*
 * Carries the subject and message choices for the statement popup; a message is matched to a
 * subject by equal Id.
 */
using System.Collections.ObjectModel;
using System.Net.Http;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationMessageData
    {
        public ObservableCollection<ReservationKeyValueDto> SubjectList { get; set; }

        public ObservableCollection<ReservationKeyValueDto> MessageList { get; set; }
    }
}
