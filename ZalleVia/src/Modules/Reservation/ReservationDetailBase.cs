/*
 * Hosts the reservation detail view model in a page: the constructor hands its Autofac named
 * parameters to that model, and the overrides tie the page's authority checks to the
 * "Reservations" code.
 */
using ZalleVia.Core.View;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationDetailBase : BaseViewPage
    {
        public ReservationDetailBase(params Autofac.NamedParameter[] parameters)
        {
            InitViewModel<ReservationDetailViewModel>(parameters);
        }

        public override ZalleVia.Modules.Menu.MenuAuthority[] UnauthorizedTypesForNavigation { get => new Modules.Menu.MenuAuthority[1]; }

        public override string AuthorityCode => "Reservations";

        public override bool UseAuthorityControlTemplate => true;
    }
}
