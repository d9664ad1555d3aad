/*
 * Page base that binds a PersonViewModel. It uses authority code "Person", turns off the authority
 * control template, and lists one default MenuAuthority value as unauthorized for navigation.
 */
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons;
using ZalleVia.Utility;
using Autofac;
using Autofac.Core;
using ZalleVia.Core.View;

namespace ZalleVia.Modules.Persons
{
    public class PersonelListBase : BaseViewPage
    {
        public PersonelListBase()
        {
            InitViewModel<PersonViewModel>();
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "Person";
        public override bool UseAuthorityControlTemplate => false;
    }
}
