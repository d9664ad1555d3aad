/*
 * Page base that builds a SelectControlListViewModel from the named parameters it receives and
 * takes part in authority checks under the code "ControlLists".
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.ControlList;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlList
{
    public class SelectControlListPageBase : BaseViewPage
    {
        public SelectControlListPageBase(params NamedParameter[] param) : base()
        {
            InitViewModel<SelectControlListViewModel>(param);
        }

        /// <summary>
        /// Holds a single entry with the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "ControlLists";
        public override bool UseAuthorityControlTemplate => true;
    }
}
