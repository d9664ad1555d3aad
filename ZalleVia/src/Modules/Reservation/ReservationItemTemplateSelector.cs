/*
 * Picks the list-item template for a reservation: items whose Status is Pending get the pending
 * template, and everything else, including null or non-ReservationDto items, gets the completed
 * template.
 */
using Xamarin.Forms;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PendingReservationItemTemplate { get; set; }
        public DataTemplate CompletedReservationItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var dto = item as ReservationDto;

            if (dto is null)
            {
                return CompletedReservationItemTemplate;
            }

            return dto.Status == ReservationStatusType.Pending ?
                PendingReservationItemTemplate :
                CompletedReservationItemTemplate;
        }
    }
}
