/*
 * Drives the card-payment page. It holds the payment link for display, pulls a GUID-shaped id out
 * of it, and waits for a "CreditCardPaymentComplete" event. When that event arrives, it checks for
 * a Bluetooth-printable device, then looks up the collection records for the id and prints each
 * one as a receipt. A lookup that succeeds but returns no records is repeated through LoadData,
 * and every repeat shares one retry counter for the life of the view model. Without a printer, a
 * popup either loops back through the same check or closes all popups.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.DS;
using ZalleVia.Globalization;
using ZalleVia.Modules.CollectionEntry;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZalleVia.Utility;

namespace ZalleVia.Modules.Persons
{
    public class CreditCardPageViewModel : BaseViewModel
    {
        #region Fields

        private readonly string PaymentExternalId;
        /// <summary>
        /// Counts repeat lookups after empty results. It is never reset, so the limit of five
        /// covers every completion event this view model receives.
        /// </summary>
        private int GetInvoiceRetryCount;
        private string _paymentLink;
        private readonly ICollectionService CollectionService;
        private readonly IPrinterBluetooth PrinterService;

        #endregion

        #region Properties

        public string PaymentLink { get => _paymentLink; set { _paymentLink = value; OnPropertyChanged(nameof(PaymentLink)); } }

        #endregion

        #region Commands

        private System.Windows.Input.ICommand RetryBluetoothPrintCommand { get; set; }
        public System.Windows.Input.ICommand CancelCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// paymentLink is the string the page supplies as a TypedParameter matched by type. The
        /// printer service is resolved here rather than injected.
        /// </summary>
        public CreditCardPageViewModel(Page currentPage, string paymentLink, ICollectionService collectionService) : base(currentPage)
        {
            CollectionService = collectionService;
            PrinterService = DependencyService.Get<IPrinterBluetooth>();

            PaymentLink = paymentLink;
            // Takes the first GUID-shaped run in the link, with optional hyphens and surrounding
            // braces or parentheses. This id later looks up the collection record to print.
            PaymentExternalId = Regex.Match(PaymentLink, @"[({]?[a-fA-F0-9]{8}-?([a-fA-F0-9]{4}-?){3}[a-fA-F0-9]{12}[})]?").Value;
            // The commands are built before the event subscription, so the popup's retry and
            // cancel commands already exist by the time a completion can arrive.
            InitCommands();

            // When payment completes, printing starts. The printer check comes before the fetch so
            // the user can retry from the popup.
            Event.Subscribe("CreditCardPaymentComplete", async () =>
            {
                CheckBluetoothPrinterAndFetchInvoice();
            });

        }

        #endregion

        public override void InitCommands()
        {
            RetryBluetoothPrintCommand = new CustomCommand(() =>
            {
                CheckBluetoothPrinterAndFetchInvoice();
            });
            CancelCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });
            base.InitCommands();
        }
        /// <summary>
        /// On a non-printable device, a popup offers retry, which re-enters this method, or cancel,
        /// which closes all popups.
        /// </summary>
        private async void CheckBluetoothPrinterAndFetchInvoice()
        {
            if (PrinterService.IsPrintableDevice())
            {
                ShowSuccessToast(AppResources.CreditCardPageViewModel_TahsilatFisinizBastiriliyor, TimeSpan.FromSeconds(2));
                await LoadData(false, false, GetInvoices);
            }
            else 
            {
                await ShowActionPopup(AppResources.CreditCardPageViewModel_FisBastirabilmenizIcinBluetooh, AppResources.App_TekrarDene, AppResources.NfcManager_Iptal, "InformationIcon.svg", RetryBluetoothPrintCommand, CancelCommand, "", "", true, true);
            }
        }
        void PrintCollections(CollectionPrintDto printData)
        {
            var collectionDocument = new PrintableCollectionDocument();
            // Turns one record's print data into the byte stream that is sent to the Bluetooth
            // printer.
            byte[] data = collectionDocument.GenerateDocument(printData);

            PrinterService.PrintViaBluetooth(data);

        }
        private async Task GetInvoices()
        {
            var result = await this.CollectionService.GetCollectionDetailByPaymentExternalId(this.PaymentExternalId);
            // Prints one receipt per returned record.
            if (result.Success && !result.Data.IsNullOrEmpty())
            {
                foreach (var data in result.Data)
                {
                    PrintCollections(data.PrintData);
                }
            }
            else if (result.Success && result.Data.IsNullOrEmpty() && GetInvoiceRetryCount < 5)
            {
                GetInvoiceRetryCount++;
                await LoadData(false, false, GetInvoices);
            }
        }
    }
}
