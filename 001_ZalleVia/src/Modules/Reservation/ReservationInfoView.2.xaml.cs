using Autofac;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Reservation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationInfoView : ReservationDetailBase
    {
        #region Constructor
        public ReservationInfoView()
        {
            // Builds the XAML page; all bindings read the view model through
            // ReservationDetailRoot's BindingContext.
            InitializeComponent();
        }
        #endregion
    }
}
