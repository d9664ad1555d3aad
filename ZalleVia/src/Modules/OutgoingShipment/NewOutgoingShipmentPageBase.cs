/*
 * Page shell that builds a NewOutgoingShipmentViewModel from its constructor parameters and tells
 * BaseViewPage its authority code, the MenuAuthority list used for navigation checks, and that the
 * authority control template is on.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.OutgoingShipment
{
    public class NewOutgoingShipmentPageBase : BaseViewPage
    {
        public NewOutgoingShipmentPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewOutgoingShipmentViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[]
        {
            MenuAuthority.Read
        };
        public override string AuthorityCode => "ShipmentOutgoing";
        public override bool UseAuthorityControlTemplate => true;
    }
}
