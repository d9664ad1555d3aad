/*
 * Page base for the tour filter screen, gated by the SecurityTour authority and its control
 * template; it builds a ToursFilterViewModel from the constructor's parameters.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
	public class ToursFilterPageBase : BaseViewPage
	{
        /// <summary>
        /// Each read returns a new one-element array holding the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation { get => new MenuAuthority[1]; }
        public override string AuthorityCode => "SecurityTour";
        public override bool UseAuthorityControlTemplate => true;

        public ToursFilterPageBase(params TypedParameter[] parameters) : base()
        {
            this.InitViewModel<ToursFilterViewModel>(parameters);
        }
    }
}
