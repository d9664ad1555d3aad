/*
 * Base page for the shipment filter screen. It passes its Autofac parameters to InitViewModel for
 * a ShipmentFilterViewModel, and returns null for UnauthorizedTypesForNavigation, an empty
 * AuthorityCode and false for UseAuthorityControlTemplate.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Xamarin.Forms;

namespace ZalleVia.Modules.IncomingShipment
{
    public class ShipmentFilterPageBase : BaseViewPage
    {
        public ShipmentFilterPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<ShipmentFilterViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => "";

        public override bool UseAuthorityControlTemplate => false;
    }
}
