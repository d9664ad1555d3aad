/*
 * Base page for entering an incoming shipment. It sets the shipment authority code, turns on the
 * authority template and builds a NewIncomingShipmentViewModel from Autofac typed parameters.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.IncomingShipment
{
    public class NewIncomingShipmentPageBase : BaseViewPage
    {
        #region Authority
        /// <summary>
        /// Each access returns a new one-element array holding the default MenuAuthority value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        #endregion

        #region Default QR Auth Code
        public override string AuthorityCode => "ShipmentIncoming";
        #endregion

        #region Show Authority Template
        public override bool UseAuthorityControlTemplate => true;
        #endregion

        public NewIncomingShipmentPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewIncomingShipmentViewModel>(parameters);
        }

    }
}
