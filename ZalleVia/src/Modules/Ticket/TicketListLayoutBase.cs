/*
 * Ticket list page base that sets the page chrome, creates a TicketListLayoutViewModel, and
 * overrides the authority settings.
 */
using ZalleVia.Core.View;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.Ticket
{
    public class TicketListLayoutBase : BaseViewPage
    {
        public TicketListLayoutBase()
        {
            // Only this parameterless constructor turns off the navigation bar shadow; the
            // parameterized one leaves it unchanged.
            IsNavigationBarShadowEnabled = false;
            IsTopMarginEnabled = false;
            InitViewModel<TicketListLayoutViewModel>();
        }

        public TicketListLayoutBase(params TypedParameter[] parameters)
        {
            IsTopMarginEnabled = false;
            InitViewModel<TicketListLayoutViewModel>(parameters);
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // Each call returns a new one-element array holding MenuAuthority's default value.
                return new Menu.MenuAuthority[1];
            }
        }


        public override string AuthorityCode
        {
            get { return "Ticket"; }
        }

        public override bool UseAuthorityControlTemplate
        {
            get { return false; }
        }
    }
}
