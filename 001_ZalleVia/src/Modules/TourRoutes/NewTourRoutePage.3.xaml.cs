using ZalleVia.Modules.TourRoutes.ViewModels;
using ZalleVia.Services;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourRoutePage : NewTourRoutePageBase
    {
    }
}
