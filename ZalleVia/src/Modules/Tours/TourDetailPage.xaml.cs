/*
 * Detail page for one tour, compiled from XAML, handing its tour id to the base page as an Autofac
 * typed string parameter.
 */
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourDetailPage : TourDetailPageBase
    {
        public TourDetailPage(string tourId) : base(new Autofac.TypedParameter(typeof(string), tourId))
        {
            // Builds the XAML-declared controls, after the base constructor has received the tour
            // id.
            InitializeComponent();
        }
    }
}
