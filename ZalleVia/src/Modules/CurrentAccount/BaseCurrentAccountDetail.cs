/*
 * A page that builds a CurrentAccountDetailViewModel from the Autofac parameters it receives,
 * under the CurrentAccount authority code and without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.CurrentAccount
{
    public class BaseCurrentAccountDetail : BaseViewPage
    {
        public BaseCurrentAccountDetail(params TypedParameter[] param) : base()
        {
            InitViewModel<CurrentAccountDetailViewModel>(param);
        }

        /// <summary>
        /// An array of length one holds default(MenuAuthority), the enum's zero value, as its only
        /// refused type.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "CurrentAccount";

        public override bool UseAuthorityControlTemplate => false;
    }
}
