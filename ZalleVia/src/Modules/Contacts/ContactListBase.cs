/*
 * Base page for the contact list, bound to authority code "Contact", which creates its
 * ContactListViewModel when constructed.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Contacts
{
    public class ContactListBase : BaseViewPage
    {
        /// <summary>
        /// Lists Student as the only authority not allowed to navigate here.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation { get => new MenuAuthority[1] { MenuAuthority.Student }; }
        public override string AuthorityCode => "Contact";
        public override bool UseAuthorityControlTemplate => false;
        public ContactListBase() => InitViewModel<ContactListViewModel>();
    }
}
