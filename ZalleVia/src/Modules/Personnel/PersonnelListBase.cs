/*
 * Page base for the personnel list that binds its view model when built and gives the base page
 * its navigation and authority settings.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Personnel
{
    public class PersonnelListBase : BaseViewPage
    {
        public PersonnelListBase() : base()
        {
            InitViewModel<PersonnelListViewModel>();
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // A one-element array whose single entry is the default MenuAuthority value.
                return new MenuAuthority[1];
            }
        }

        public override string AuthorityCode
        {
            get
            {
                return "PersonnelManagement";
            }
        }
        public override bool UseAuthorityControlTemplate
        {
            get
            {
                return false;
            }
        }
    }


}
