/*
 * Code-behind for a view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.UnpaidInvoices
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UnpaidInvoiceListItemCell : ContentView
	{
		public UnpaidInvoiceListItemCell()
		{
			// Builds the XAML-defined children; without this call the view stays empty.
			InitializeComponent();
		}
	}
}
