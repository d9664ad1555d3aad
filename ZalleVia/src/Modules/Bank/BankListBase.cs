/*
 * A page base that attaches a BankListViewModel when it is built and reports the authority code
 * "Bank" while opting out of the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac.Core;

namespace ZalleVia.Modules.Bank
{
    public class BankListBase : BaseViewPage
    {
        public BankListBase()
        {
            InitViewModel<BankListViewModel>();
        }

        public override string AuthorityCode { get { return "Bank"; } }
        public override bool UseAuthorityControlTemplate => false;
        /// <summary>
        /// A new one-element array on each read, whose single entry is the default MenuAuthority
        /// value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
    }
}
