/*
 * Base page for the facility list that builds a FacilityListViewModel with no extra parameters and
 * declares the page's access settings.
 */
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Facilities
{
    public class FacilityListBase : Core.View.BaseViewPage
    {
        public FacilityListBase()
        {
            InitViewModel<FacilityListViewModel>();
        }

        /// <summary>
        /// Lists only the default MenuAuthority value, unlike the device page, which names Worker.
        /// </summary>
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[]
        {
            default(Menu.MenuAuthority)
        };

        public override string AuthorityCode => "Facilities";

        public override bool UseAuthorityControlTemplate => false;
    }
}
