/*
 * Base page for the incoming-shipments screen: builds an IncomingShipmentsViewModel from the given
 * parameters and sets the "ShipmentIncoming" authority code with the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.IncomingShipment
{
    public class IncomingShipmentsPageBase : BaseViewPage
    {
        public IncomingShipmentsPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<IncomingShipmentsViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[]
        {
            default(MenuAuthority)
        };

        public override string AuthorityCode => "ShipmentIncoming";

        public override bool UseAuthorityControlTemplate => true;
    }
}
