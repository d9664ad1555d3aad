/*
 * Defines a compiled XAML reservation page whose constructors load the markup, one of them first
 * handing the external id, index and pending flag to the base class as Autofac named parameters.
 */
using Autofac;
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
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Autofac matches each NamedParameter by its string name, so renaming these strings
        /// changes which parameters receive the values.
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
