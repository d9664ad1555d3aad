/*
 * Code-behind for a Rg.Plugins.Popup page whose layout is defined in XAML compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MaintenanceFilterPopup : PopupPage
	{
		public MaintenanceFilterPopup()
		{
			// Builds the XAML-defined content; without this call the popup shows none of it.
			InitializeComponent();
		}
	}
}
