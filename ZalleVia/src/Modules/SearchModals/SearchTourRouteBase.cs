/*
 * A page that builds its SearchTourRouteViewModel from the given named parameters and declares its
 * access settings: the AuditRecord authority code, no navigation exclusions and no authority
 * control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchTourRouteBase : BaseViewPage
    {
        public SearchTourRouteBase(params NamedParameter[] param)

        {
            InitViewModel<SearchTourRouteViewModel>(param);

        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => "AuditRecord";
        public override bool UseAuthorityControlTemplate => false;

    }
}
