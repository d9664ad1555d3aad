/*
 * Two extension methods on TicketStatus for display: one picks a hex color, the other a resource
 * string naming the status group. Both switch over the enum and fall back to a default for any
 * value without a case, so an unlisted status still yields a result instead of throwing.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public static class Extensions
    {
        /// <summary>
        /// Seven statuses share #ff9500, Completed gets #4cd964, and Rejected and NotCovered share
        /// #fb3a2f.
        /// </summary>
        public static Color ToColor(this TicketStatus status)
        {
            switch (status)
            {
                case TicketStatus.Pending:
                    return Color.FromHex("#ff9500");
                case TicketStatus.Checking:
                    return Color.FromHex("#ff9500");
                case TicketStatus.Deferred:
                    return Color.FromHex("#ff9500");
                case TicketStatus.Completed:
                    return Color.FromHex("#4cd964");
                case TicketStatus.Rejected:
                    return Color.FromHex("#fb3a2f");
                case TicketStatus.Delivered:
                    return Color.FromHex("#ff9500");
                case TicketStatus.Plan:
                    return Color.FromHex("#ff9500");
                case TicketStatus.WaitingUserResponse:
                    return Color.FromHex("#ff9500");
                case TicketStatus.NotCompleted:
                    return Color.FromHex("#ff9500");
                case TicketStatus.NotCovered:
                    return Color.FromHex("#fb3a2f");
                default:
                    // Working has no case here, so it gets this #848484 fallback even though
                    // ToGroupText gives it its own text; so does any undefined value cast to the
                    // enum.
                    return Color.FromHex("#848484");

            }
        }

        /// <summary>
        /// Each listed status maps to its own AppResources entry, so two statuses share a group
        /// only when both fall to the default.
        /// </summary>
        public static string ToGroupText(this TicketStatus status)
        {

            switch (status)
            {
                case TicketStatus.Pending:
                    return AppResources.TicketExtensions_Bekleyen;
                case TicketStatus.Completed:
                    return AppResources.TicketExtensions_Tamamlanan;
                case TicketStatus.Rejected:
                    return AppResources.TicketExtensions_IptalEdilen;
                case TicketStatus.Checking:
                    return AppResources.TicketExtensions_Inceleniyor;
                case TicketStatus.Deferred:
                    return AppResources.TicketExtensions_Ertelenen;
                case TicketStatus.Delivered:
                    return AppResources.TicketExtensions_Iletilen;
                case TicketStatus.Plan:
                    return AppResources.TicketExtensions_Planlanan;
                case TicketStatus.WaitingUserResponse:
                    return AppResources.TicketExtensions_SiteSakinindenCevapBekleniyor;
                case TicketStatus.NotCompleted:
                    return AppResources.TicketExtensions_Yapilamadi;
                case TicketStatus.Working:
                    return AppResources.TicketExtensions_Calisiyor;
                case TicketStatus.NotCovered:
                    return AppResources.TicketExtensions_KapsamDisi;
                default:
                    // Returned for any status outside the eleven cases, for example an integer
                    // cast to TicketStatus with no matching member.
                    return AppResources.TicketExtensions_Diger;
            }

        }
    }
}
