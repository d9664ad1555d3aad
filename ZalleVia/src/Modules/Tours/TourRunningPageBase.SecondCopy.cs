using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourRunningPageBase : BasePage<TourRunningViewModel, TourInfoDto>
    {
    }
}
