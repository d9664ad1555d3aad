/*
 * Base page for the reservations screen that turns off the navigation bar shadow, attaches a
 * ReservationsPageViewModel, and reports the authority code "Reservations" without using the
 * authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Reservation;

namespace ZalleVia.Modules.Reservation
{
    public class ReservationsPageBase : BaseViewPage
    {
        public ReservationsPageBase()
        {
            this.IsNavigationBarShadowEnabled = false;
            
            this.InitViewModel<ReservationsPageViewModel>();
        }
        
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "Reservations";
        public override bool UseAuthorityControlTemplate => false;
    }
}
