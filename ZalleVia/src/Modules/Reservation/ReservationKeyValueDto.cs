/*
 * Pairs an id with text, used for both subjects and messages.
 */
namespace ZalleVia.Modules.Reservation
{
    public class ReservationKeyValueDto
    {
        public int Id { get; set; }
        public string Text { get; set; }
    }
}
