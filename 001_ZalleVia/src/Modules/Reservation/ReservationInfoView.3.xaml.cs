using ZalleVia.Data.DataTransformObject.ReservationDtos;
using ZalleVia.Modules.MapNavigation;
using ZalleVia.Service.ReservationServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Reservation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationInfoView : ReservationDetailBase
    {
        public ReservationInfoView()
        {
            // The XAML declares no content of its own; it only names the root
            // ReservationDetailRoot.
            InitializeComponent();
        }
    }
}
