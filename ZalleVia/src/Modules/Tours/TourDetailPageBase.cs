/*
 * Page base that builds a TourDetailViewModel from the given parameters and declares the authority
 * settings used for navigation.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Tours
{
    public class TourDetailPageBase : BaseViewPage
    {
        public TourDetailPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<TourDetailViewModel>(parameters);
        }

        /// <summary>
        /// A new one-element array on each read, holding the default MenuAuthority value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "SecurityTour";
        public override bool UseAuthorityControlTemplate => true;
    }
}
