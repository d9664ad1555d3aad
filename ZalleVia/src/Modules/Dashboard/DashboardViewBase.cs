/*
 * Base page for the dashboard: hides the navigation bar, sets up DashboardViewModel at
 * construction, and reports no unauthorized menu types, an empty authority code and no authority
 * template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using System;

namespace ZalleVia.Modules.Dashboard
{
    public class DashboardViewBase : BaseViewPage
    {
        public DashboardViewBase()
        {
            HasNavigationBar = false;
            InitViewModel<DashboardViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => String.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
