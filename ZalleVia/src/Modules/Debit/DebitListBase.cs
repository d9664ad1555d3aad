/*
 * Base page for the debit list: it binds a DebitListViewModel, turns off the top margin and uses
 * the DebitEntry authority code.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Debit
{
    public class DebitListBase : BaseViewPage
    {
        public DebitListBase()
        {
            this.InitViewModel<DebitListViewModel>();
            IsTopMarginEnabled = false;
        }

        /// <summary>
        /// Each read builds a new one-element array that holds MenuAuthority's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "DebitEntry";
        public override bool UseAuthorityControlTemplate => false;
    }
}
