/*
 * Search page that hands its Autofac named parameters to a SearchApartmentViewModel and declares
 * no authority settings.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchApartmentBase : BaseViewPage
    {
        public SearchApartmentBase(params Autofac.NamedParameter[] param)
        {
            InitViewModel<SearchApartmentViewModel>(param);
        }
        /// <summary>
        /// Null, an empty code and false leave navigation restrictions and the authority template
        /// unset for this page.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
