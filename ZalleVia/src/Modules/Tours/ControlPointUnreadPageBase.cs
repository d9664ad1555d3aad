/*
 * Builds a ControlPointUnreadViewModel from the given Autofac parameters and turns off authority
 * checks: no unauthorized menu types, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class ControlPointUnreadPageBase : BaseViewPage
    {
        public ControlPointUnreadPageBase(params TypedParameter[] parameters) : base()
        {
            InitViewModel<ControlPointUnreadViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
