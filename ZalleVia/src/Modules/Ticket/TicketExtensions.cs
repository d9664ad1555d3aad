/*
 * Maps a ticket status, given either as a TicketStatus value or as a raw integer id, to a badge
 * colour, a group heading or a detail page for the Xamarin.Forms screens. Every method is a
 * stateless switch whose default branch catches any unlisted value, so none throws on unexpected
 * input and each returns grey, the "Diğer" label or the completed-ticket page instead. The enum
 * and integer tables are written separately and nothing links an id to an enum member, so editing
 * one overload leaves the other unchanged.
 */
using ZalleVia.Entities;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public static class TicketExtensions
    {
        /// <summary>
        /// Every listed state except two gets orange: Completed alone gets green and Rejected red.
        /// Working has no case here, so it falls through to the grey default.
        /// </summary>
        public static Color ToTicketStatusColor(this TicketStatus status)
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
                // Reached by Working and by any value outside the listed members, including
                // integers cast to TicketStatus that match no member.
                default:
                    return Color.FromHex("#848484");
            }
        }
		/// <summary>
		/// Ids 1 to 9 give orange, except 4 (green) and 5 (red); any other id, such as 0, 10 or a
		/// negative number, gets grey.
		/// </summary>
		public static Color ToTicketStatusColor(this int statusId)
		{
			switch (statusId)
			{
				case 1:
					return Color.FromHex("#ff9500");
				case 2:
					return Color.FromHex("#ff9500");
				case 3:
					return Color.FromHex("#ff9500");
				case 4:
					return Color.FromHex("#4cd964");
				case 5:
					return Color.FromHex("#fb3a2f");
				case 6:
					return Color.FromHex("#ff9500");
				case 7:
					return Color.FromHex("#ff9500");
				case 8:
					return Color.FromHex("#ff9500");
				case 9:
					return Color.FromHex("#ff9500");
				default:
					return Color.FromHex("#848484");
			}
		}

		/// <summary>
		/// Returns a fixed heading for grouping tickets by status; unlike the colour mapping,
		/// Working has its own label here.
		/// </summary>
		public static string ToTicketGroupText(this TicketStatus status)
        {
            switch (status)
            {
                case TicketStatus.Pending:
                    return "Bekleyen";
                case TicketStatus.Completed:
                    return "Tamamlanan";
                case TicketStatus.Rejected:
                    return "İptal Edilen";
                case TicketStatus.Checking:
                    return "İnceleniyor";
                case TicketStatus.Deferred:
                    return "Ertelenen";
                case TicketStatus.Delivered:
                    return "İletilen";
                case TicketStatus.Plan:
                    return "Planlanan";
                case TicketStatus.WaitingUserResponse:
                    return "Site Sakininden Cevap Bekleniyor";
                case TicketStatus.NotCompleted:
                    return "Yapılamadı";
                case TicketStatus.Working:
                    return "Çalışıyor";
                // Any status outside the ten listed members ends up under this catch-all heading.
                default:
                    return "Diğer";
            }
        }

        /// <summary>
        /// Completed, Rejected and unlisted statuses open CompletedTicketDetail, while every other
        /// listed status opens TicketDetail. ticketId and permission go to either constructor
        /// unchanged, and a new page is built on each call.
        /// </summary>
        public static Page ToDetailPage(this TicketStatus status, string ticketId, SecurityGroupDto permission)
        {
            switch (status)
            {
                case TicketStatus.Pending:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.Completed:
                    return new CompletedTicketDetail(ticketId, permission);
                case TicketStatus.Rejected:
                    return new CompletedTicketDetail(ticketId, permission);
                case TicketStatus.Checking:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.Deferred:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.Delivered:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.Plan:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.WaitingUserResponse:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.NotCompleted:
                    return new TicketDetail(ticketId, permission);
                case TicketStatus.Working:
                    return new TicketDetail(ticketId, permission);
                // An unrecognised status opens the same page type as Completed and Rejected, not
                // TicketDetail.
                default:
                    return new CompletedTicketDetail(ticketId, permission);
            }
        }

        /// <summary>
        /// The cases are listed out of numeric order. Ids 1 to 10 each get a distinct label; for
        /// example, 4 returns "Tamamlanan".
        /// </summary>
        public static string ToTicketGroupText(this int statusId)
        {
            switch (statusId)
            {
                case 1:
                    return "Bekleyen";
                case 4:
                    return "Tamamlanan";
                case 5:
                    return "İptal Edilen";
                case 2:
                    return "İnceleniyor";
                case 3:
                    return "Ertelenen";
                case 6:
                    return "İletilen";
                case 7:
                    return "Planlanan";
                case 8:
                    return "Site Sakininden Cevap Bekleniyor";
                case 9:
                    return "Yapılamadı";
                case 10:
                    return "Çalışıyor";
                // Zero, negative ids and any id above 10 land here.
                default:
                    return "Diğer";
            }
        }
    }
}
