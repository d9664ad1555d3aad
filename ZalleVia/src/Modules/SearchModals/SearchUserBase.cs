/*
 * A page that builds its view model from named Autofac parameters and fixes its authority
 * settings.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchUserBase : BaseViewPage
    {
        public SearchUserBase(params NamedParameter[] param)
        {
            InitViewModel<SearchUserViewModel>(param);
        }

        /// <summary>
        /// Each read returns a new one-element array whose only entry is MenuAuthority's default
        /// value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "Person";
        public override bool UseAuthorityControlTemplate => false;
    }
}
