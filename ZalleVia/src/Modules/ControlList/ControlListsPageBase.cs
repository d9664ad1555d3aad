/*
 * Base page for the control lists screen: builds a ControlListsViewModel from the given Autofac
 * parameters and opts into authority checks under the "ControlLists" code.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.ControlList
{
    public class ControlListsPageBase : BaseViewPage
    {
        public ControlListsPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<ControlListsViewModel>(parameters);
        }
        public override bool UseAuthorityControlTemplate => true;
        public override string AuthorityCode => "ControlLists";
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
    }
}
