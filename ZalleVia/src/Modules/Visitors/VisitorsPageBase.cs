/*
 * Base page for the visitors list: it builds a VisitorsViewModel from the given Autofac parameters
 * and reports the "Visitors" authority code, which GetVisitor also uses.
 */
using ZalleVia.Core.View;
using Autofac;

namespace ZalleVia.Modules.Visitors
{
    public class VisitorsPageBase : BaseViewPage
    {
        #region Ctor

        public VisitorsPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<VisitorsViewModel>(parameters);
        }

        #endregion Ctor

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[1];

        public override string AuthorityCode => "Visitors";

        public override bool UseAuthorityControlTemplate => false;
    }
}
