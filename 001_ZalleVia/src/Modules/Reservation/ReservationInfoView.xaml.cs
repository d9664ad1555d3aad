using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Reservation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationInfoView : ReservationDetailBase
    {
        /// <summary>
        /// Autofac matches NamedParameter by constructor parameter name, so these strings must stay
        /// identical to those names.
        /// </summary>
        public ReservationInfoView(string externalId, int reservationIndex, bool isPending) : base(
            new NamedParameter("externalId", externalId),
            new NamedParameter("reservationIndex", reservationIndex),
            new NamedParameter("isPending", isPending)
            )
        {
            InitializeComponent();
        }
    }
}
