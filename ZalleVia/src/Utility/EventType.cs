/*
 * Defines the string keys for events as public constants on a struct with no instance state, so
 * each key is reached through the type name, such as EventType.DashboardRefresh. The keys cover
 * selections, list refreshes, removals, approvals and payment steps.
 */
namespace ZalleVia.Utility
{
    /// <summary>
    /// These strings are event keys; publisher and subscriber must use the same constant, since a
    /// mismatched string silently reaches no one.
    /// </summary>
    public struct EventType
    {
        /// <summary>
        /// Each value equals its field name, so a key can be found by searching for either.
        /// </summary>
        public const string ApartmentSelected = "ApartmentSelected";

        /// <summary>
        /// Because these are const, each value is copied into every calling assembly when it
        /// compiles, so changing a value means rebuilding every assembly that uses it.
        /// </summary>
        public const string TicketListRefresh = "TicketListRefresh";

        public const string TicketListCompletedRefresh = "TicketListCompletedRefresh";

        public const string PersonnelSelected = "PersonnelSelected";

        public const string TaskListRefresh = "TaskListRefresh";

        public const string BlockSelected = "BlockSelected";

        public const string PendingReservationsRefresh = "PendingReservationsRefresh";

        public const string PersonListRefresh = "PersonListRefresh";

        public const string PendingPersonRemove = "PendingPersonRemove";

        public const string ConnectedPersonDetailApprove = "ConnectedPersonDetailApprove";

        /// <summary>
        /// Two keys with the same text cannot be told apart by any subscriber, so a new key needs
        /// text that no other key here uses.
        /// </summary>
        public const string DashboardRefresh = "DashboardRefresh";
        public const string ConnectedPersonDetailRefresh = "ConnectedPersonDetailRefresh";
        public const string CreditCardPaymentComplete = "CreditCardPaymentComplete";
        public const string NewDeviceTypeSelect = "NewDeviceTypeSelect";
        public const string NewDeviceBrandSelect = "NewDeviceBrandSelect";
        public const string DebitListDebitDelete = "DebitListDebitDelete";
        public const string DebitListRefresh = "DebitListRefresh";
        public const string ControlListRefresh = "ControlListRefresh";
        public const string ControlListCreatePageDeleteQuestion = "ControlListCreatePageDeleteQuestion";
        public const string CollectionListRefresh = "CollectionListRefresh";
        public const string BankDetailTransactionRowRemove = "BankDetailTransactionRowRemove";
        public const string ControlListCreatePageAddQuestion = "ControlListCreatePageAddQuestion";
        public const string BankDetailTransactionRowApprove = "BankDetailTransactionRowApprove";
        public const string CreateAuditRecordAuditFormSelect = "CreateAuditRecordAuditFormSelect";
        /// <summary>
        /// Being constants, these keys can also serve as switch case labels and attribute
        /// arguments, which static readonly fields could not.
        /// </summary>
        public const string PaymentViewCreditCardRead = "PaymentViewCreditCardRead";
    }
}
