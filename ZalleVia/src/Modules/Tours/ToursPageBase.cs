/*
 * Page base that builds a ToursViewModel from the given Autofac parameters and requires the
 * "SecurityTour" authority code.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;


namespace ZalleVia.Modules.Tours
{
    public class ToursPageBase : BaseViewPage
    {
        public ToursPageBase(params TypedParameter[] parameters) : base()
        {
            this.InitViewModel<ToursViewModel>(parameters);
        }

        /// <summary>
        /// Holds a single element with the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode { get { return "SecurityTour"; } }

        public override bool UseAuthorityControlTemplate => true;
    }
}
