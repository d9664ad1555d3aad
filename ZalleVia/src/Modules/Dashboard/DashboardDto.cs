/*
 * Holds the dashboard's figures: a cash balance with its currency, a permission flag and five
 * counts. Each count setter stores the value in its backing field, then calls OnPropertyChanged
 * from BindableBase with the property name, so listeners hear of every assignment.
 */
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.Dashboard
{
    public class DashboardDto : BindableBase
    {
        private int _invoiceCount;
        /// <summary>
        /// CashBalance, CashBalanceCurrency and HasPermission are plain auto-properties, so setting
        /// them raises no change notification.
        /// </summary>
        public decimal CashBalance { get; set; }
        public string CashBalanceCurrency { get; set; } = "TL";
        public bool HasPermission { get; set; }
        private int _unassignedTicketCount;
        private int _pendingUserCount;
        private int _pendingReservationCount;
        private int _notificationCount;

        public int InvoiceCount 
        { 
            get => _invoiceCount; 
            set
            {
                _invoiceCount = value;
                // The field is written before the notification, so handlers read the new count.
                // The notification fires on every set, even when the value is unchanged.
                OnPropertyChanged(nameof(InvoiceCount));
            }
        }

        public int UnassignedTicketCount
        {
            get => _unassignedTicketCount;
            set
            {
                _unassignedTicketCount = value;
                OnPropertyChanged(nameof(UnassignedTicketCount));
            }
        }

        public int PendingUserCount
        {
            get => _pendingUserCount;
            set
            {
                _pendingUserCount = value;
                OnPropertyChanged(nameof(PendingUserCount));
            }
        }

        public int PendingReservationCount
        {
            get => _pendingReservationCount;
            set
            {
                _pendingReservationCount = value;
                OnPropertyChanged(nameof(PendingReservationCount));
            }
        }

        public int NotificationCount
        {
            get => _notificationCount;
            set
            {
                _notificationCount = value;
                OnPropertyChanged(nameof(NotificationCount));
            }
        }
    }
}
