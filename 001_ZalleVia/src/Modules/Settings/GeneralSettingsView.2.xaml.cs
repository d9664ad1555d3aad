using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GeneralSettingsView : GeneralSettingsViewBase
    {
		public GeneralSettingsView ()
		{
			// Must run first so the elements declared in the XAML exist.
			InitializeComponent ();
		}
	}
}
