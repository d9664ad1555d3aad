/*
 * Page base that builds a ControlPointsViewModel from the given Autofac parameters and declares
 * its authority settings under the code "ControlPoints".
 */
using Autofac;
using Autofac.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;

namespace ZalleVia.Modules.ControlPoints
{
    public class ControlPointsPageBase : BaseViewPage
    {
        public ControlPointsPageBase(params TypedParameter[] parameters) => InitViewModel<ControlPointsViewModel>(parameters);

        /// <summary>
        /// Each read returns a new one-element array holding the default MenuAuthority value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "ControlPoints";

        public override bool UseAuthorityControlTemplate => true;
    }
}
