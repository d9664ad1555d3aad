using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Modules.TourRoutes.Models;
using ZalleVia.Validation.Abstraction;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourRoutePage : NewTourRoutePageBase
    {
    }
}
