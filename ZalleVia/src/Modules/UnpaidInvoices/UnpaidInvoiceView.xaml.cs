/*
 * Code-behind for the unpaid-invoices view, whose XAML is compiled at build time.
 */
using ZalleVia.Modules.UnpaidInvoices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.UnpaidInvoices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnpaidInvoiceView : UnpaidInvoiceViewBase
    {
        public UnpaidInvoiceView()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
