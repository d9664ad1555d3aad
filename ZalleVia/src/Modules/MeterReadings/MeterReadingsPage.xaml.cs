/*
 * Code-behind for a page whose XAML is compiled and loaded during construction.
 */
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.MeterReadings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MeterReadingsPage : MeterReadingsPageBase
    {
		public MeterReadingsPage () : base()
		{
			// Creates the controls declared in XAML, so named elements are null before this.
			InitializeComponent ();
		}
    }
}
