/*
 * Page that builds a ControlListCreateViewModel from the given typed parameters and exposes the
 * authority code and the template flag that govern access to this control list creation screen.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.ControlList
{
    public class ControlListCreatePageBase : BaseViewPage
    {
        public ControlListCreatePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<ControlListCreateViewModel>(parameters);
        }

        /// <summary>
        /// Holds a single element set to the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "ControlLists";

        public override bool UseAuthorityControlTemplate => true;
    }
}
