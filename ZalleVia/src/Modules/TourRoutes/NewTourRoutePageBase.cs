/*
 * Page base that creates its view model as NewTourRouteViewModel from the given parameters and
 * supplies the authority code and authority template flag used for access checks.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.TourRoutes
{
    public class NewTourRoutePageBase : BaseViewPage
    {
        public NewTourRoutePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewTourRouteViewModel>(parameters);
        }

        /// <summary>
        /// Builds a new one-element array on every read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[]
        {
            default(MenuAuthority)
        };

        public override string AuthorityCode => "TourRotes";

        public override bool UseAuthorityControlTemplate => true;

    }
}
