using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Utility;
using ZalleVia.Modules.Tours.Models;

namespace ZalleVia.Modules.Tours
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TourRunningPage : TourRunningPageBase
	{
	}
}
