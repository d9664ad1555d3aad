/*
 * Xamarin.Forms page whose build-time-compiled XAML loads during construction.
 */
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecialOffersPage : SpecialOffersPageBase
    {
		public SpecialOffersPage()
		{
			// Named XAML elements are null until this runs.
			InitializeComponent();
		}
    }
}
