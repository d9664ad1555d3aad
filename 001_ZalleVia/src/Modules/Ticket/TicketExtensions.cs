using ZalleVia.Entities;
using ZalleVia.Tickets;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    /// <summary>
    /// Maps a request status to its colour, group label and detail screen. Each enum method has an
    /// int twin keyed by status id, so change both together.
    /// </summary>
    public static class TicketExtensions
    {
        /// <summary>
        /// Only Completed is green and Rejected red, while the other listed statuses share orange.
        /// Working has no case here, so it gets the grey default.
        /// </summary>
        public static Color ToTicketStatusColor(this TicketStatusType status)
        {
            switch (status)
            {
                case TicketStatusType.Pending:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.Checking:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.Deferred:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.Completed:
                    return Color.FromHex("#4cd964");
                case TicketStatusType.Rejected:
                    return Color.FromHex("#fb3a2f");
                case TicketStatusType.Delivered:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.Plan:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.WaitingUserResponse:
                    return Color.FromHex("#ff9500");
                case TicketStatusType.NotCompleted:
                    return Color.FromHex("#ff9500");
                default:
                    return Color.FromHex("#848484");
            }
        }
		/// <summary>
		/// These are the same colours looked up by id: 4 is green, 5 red, 1–3 and 6–9 orange, and
		/// any other id, including 10, is grey.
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
		/// Any status without a case gets "Diğer", so a label is never empty.
		/// </summary>
		public static string ToTicketGroupText(this TicketStatusType status)
        {
            switch (status)
            {
                case TicketStatusType.Pending:
                    return "Bekleyen";
                case TicketStatusType.Completed:
                    return "Tamamlanan";
                case TicketStatusType.Rejected:
                    return "İptal Edilen";
                case TicketStatusType.Checking:
                    return "İnceleniyor";
                case TicketStatusType.Deferred:
                    return "Ertelenen";
                case TicketStatusType.Delivered:
                    return "İletilen";
                case TicketStatusType.Plan:
                    return "Planlanan";
                case TicketStatusType.WaitingUserResponse:
                    return "Site Sakininden Cevap Bekleniyor";
                case TicketStatusType.NotCompleted:
                    return "Yapılamadı";
                case TicketStatusType.Working:
                    return "Çalışıyor";
                default:
                    return "Diğer";
            }
        }

        /// <summary>
        /// Completed, Rejected and any status without a case open CompletedTicketDetail, and every
        /// other listed status opens TicketDetail. Each call builds a new page.
        /// </summary>
        public static Page ToDetailPage(this TicketStatusType status, int ticketId, SecurityGroupDto permission)
        {
            switch (status)
            {
                case TicketStatusType.Pending:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.Completed:
                    return new CompletedTicketDetail(ticketId, permission);
                case TicketStatusType.Rejected:
                    return new CompletedTicketDetail(ticketId, permission);
                case TicketStatusType.Checking:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.Deferred:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.Delivered:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.Plan:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.WaitingUserResponse:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.NotCompleted:
                    return new TicketDetail(ticketId, permission);
                case TicketStatusType.Working:
                    return new TicketDetail(ticketId, permission);
                default:
                    return new CompletedTicketDetail(ticketId, permission);
            }
        }

        /// <summary>
        /// These ids give the same labels as the enum method: 1 Pending, 2 Checking, 3 Deferred, 4
        /// Completed, 5 Rejected, 6 Delivered, 7 Plan, 8 WaitingUserResponse, 9 NotCompleted, 10
        /// Working. Any other id, including 0 or a negative, reads "Diğer".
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
                default:
                    return "Diğer";
            }
        }
    }
}
