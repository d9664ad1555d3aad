/*
 * Page that creates its view model from the caller's named parameters and turns on
 * authority-controlled templating under a fixed authority code.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchPersonnelBase : BaseViewPage
    {
        public SearchPersonnelBase(params NamedParameter[] param)
        {
            InitViewModel<SearchPersonnelViewModel>(param);
        }
        /// <summary>
        /// Each read returns a new one-element array whose single entry is MenuAuthority's default
        /// value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "PersonnelManagement";
        public override bool UseAuthorityControlTemplate => true;
    }
}
