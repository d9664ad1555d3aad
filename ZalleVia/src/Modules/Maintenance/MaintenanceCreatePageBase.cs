/*
 * Base page that builds a MaintenanceCreateViewModel from the given Autofac parameters and
 * declares the authority settings that control navigation to it.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceCreatePageBase : BaseViewPage
    {
        public MaintenanceCreatePageBase(params Autofac.TypedParameter[] parameters)
        {
            InitViewModel<MaintenanceCreateViewModel>(parameters);

        }

        /// <summary>
        /// Anonymous users are listed as not allowed to navigate here, and access is tied to the
        /// MaintenanceOrder authority code.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new[] { MenuAuthority.Anonymous };

        public override string AuthorityCode => "MaintenanceOrder";

        public override bool UseAuthorityControlTemplate => true;
    }
}
