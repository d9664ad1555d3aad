/*
 * Base page for visitor details: it builds a VisitorDetailViewModel from the Autofac typed
 * parameters it receives and declares the VisitorRead authority, the "Visitors" code, and no
 * authority control template.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Visitors
{
    public class VisitorDetailPageBase : BaseViewPage
    {
        public VisitorDetailPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<VisitorDetailViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.VisitorRead };
        public override string AuthorityCode => "Visitors";
        public override bool UseAuthorityControlTemplate => false;
    }
}
