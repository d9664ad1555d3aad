/*
 * Page that builds a SearchVehicleModelViewModel from the given typed parameters and opts out of
 * authority checks: no unauthorized menu types, an empty authority code and no authority control
 * template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchVehicleModelBase : BaseViewPage
    {
        public SearchVehicleModelBase(params Autofac.TypedParameter[] param)
        {
            InitViewModel<SearchVehicleModelViewModel>(param);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
