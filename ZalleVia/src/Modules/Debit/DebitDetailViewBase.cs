/*
 * Page that creates a DebitDetailViewModel from the passed Autofac parameters and reports the
 * DebitEntry authority code with the authority control template enabled.
 */
using Autofac;

namespace ZalleVia.Modules.Debit
{
    public class DebitDetailViewBase : Core.View.BaseViewPage
    {
        public DebitDetailViewBase(params TypedParameter[] paremeters) : base()
            => InitViewModel<DebitDetailViewModel>(paremeters);

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[1];

        public override string AuthorityCode => "DebitEntry";

        public override bool UseAuthorityControlTemplate => true;
    }
}
