/*
 * Page base that builds its SelectTourRouteViewModel from the Autofac parameters it is given, and
 * declares the "SecurityTour" authority code and the authority control template used for
 * navigation checks.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.TourRoutes
{
    public class SelectTourRoutePageBase : BaseViewPage
    {
        public SelectTourRoutePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<SelectTourRouteViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "SecurityTour";
        public override bool UseAuthorityControlTemplate => true;
    }
}
