/*
 * Page that creates a SearchDeviceBrandViewModel when constructed and uses the authority control
 * template under the MaintenanceOrder authority code.
 */
using Autofac.Core;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchDeviceBrandBase : BaseViewPage
    {
        public SearchDeviceBrandBase()
        {
            InitViewModel<SearchDeviceBrandViewModel>();
        }

        /// <summary>
        /// One-element array whose element keeps its default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation { get => new MenuAuthority[1]; }
        public override string AuthorityCode { get => "MaintenanceOrder"; }
        public override bool UseAuthorityControlTemplate => true;
    }
}
