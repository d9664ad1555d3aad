/*
 * Page base that builds a start-tour view model from the supplied Autofac parameters and fixes the
 * authority settings the base page reads.
 */
using ZalleVia.Core;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class StartTourPageBase : BaseViewPage
    {
        public StartTourPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<StartTourViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // Each call returns a new one-element array holding the element type's default
                // value.
                return new MenuAuthority[1];
            }
        }


        public override string AuthorityCode
        {
            get
            {
                return "SecurityTour";
            }
        }

        public override bool UseAuthorityControlTemplate { get { return true; } }
    }
}
