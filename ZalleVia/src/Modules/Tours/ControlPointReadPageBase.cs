/*
 * Base page that builds a ControlPointReadViewModel from the constructor's parameters and reports
 * no authority code, a null set of unauthorized menu types and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac.Core;

namespace ZalleVia.Modules.Tours
{
    public class ControlPointReadPageBase : BaseViewPage
    {
        public ControlPointReadPageBase(params ConstantParameter[] parameters)
        {
            // Every parameter given to the constructor is passed on unchanged to the view model's
            // set-up.
            InitViewModel<ControlPointReadViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }
}
