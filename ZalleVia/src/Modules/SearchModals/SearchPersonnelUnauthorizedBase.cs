/*
 * View page that creates a SearchPersonnelUnauthorizedViewModel from the caller's Autofac named
 * parameters and sets its authority overrides to empty values.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchPersonnelUnauthorizedBase : BaseViewPage
    {
        public SearchPersonnelUnauthorizedBase(params NamedParameter[] param)
        {
            InitViewModel<SearchPersonnelUnauthorizedViewModel>(param);
        }

        /// <summary>
        /// This returns null rather than an empty array, alongside an empty authority code and no
        /// authority control template.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate { get => false; }
    }
}
