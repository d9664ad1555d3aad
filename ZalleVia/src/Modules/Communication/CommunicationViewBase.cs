/*
 * Page that starts a CommunicationViewModel with the Autofac typed parameters it is given and
 * declares the authority settings the base page reads.
 */
using ZalleVia.Core.View;
using ZalleVia.Helper;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Communication
{
    public class CommunicationViewBase : BaseViewPage
    {
        public CommunicationViewBase(params TypedParameter[] param) : base()
        {
            InitViewModel<CommunicationViewModel>(param);
        }
        /// <summary>
        /// Builds a new one-element array on each read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.Navigate };
        public override string AuthorityCode => "Communication";
        public override bool UseAuthorityControlTemplate => true;
    }
}
