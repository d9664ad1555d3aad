/*
 * Page that binds a SearchBlockViewModel built from the caller's Autofac named parameters and opts
 * out of authority checks: it has no authority code, no restricted menu types and no authority
 * template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchBlockBase : BaseViewPage
    {
        public SearchBlockBase(params NamedParameter[] param)
        {
            this.InitViewModel<SearchBlockViewModel>(param);
        }

        public override MenuAuthority[]? UnauthorizedTypesForNavigation => default;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
