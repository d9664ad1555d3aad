using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Autofac.Core;

namespace ZalleVia.Modules.ControlList
{
    public class ControlListCreatePageBase : BaseViewPage
    {
        /// <summary>
        /// The cast needs every argument to actually be a ConstantParameter. TypedParameter derives
        /// from it, and any other runtime type throws InvalidCastException.
        /// </summary>
        public ControlListCreatePageBase(params TypedParameter[] parameters)
        {
            var tParameters = (ConstantParameter[])parameters;
            InitViewModel<ControlListCreateViewModel>(tParameters);
        }

        /// <summary>
        /// A one-element array whose single entry is the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "ControlLists";

        public override bool UseAuthorityControlTemplate => true;
    }
}
