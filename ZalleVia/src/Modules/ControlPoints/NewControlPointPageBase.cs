/*
 * Base page for the control point editor: it builds a NewControlPointViewModel from the given
 * Autofac parameters and ties access to the ControlPoints authority code through the authority
 * control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.ControlPoints
{
    public class NewControlPointPageBase : BaseViewPage
    {
        /// <summary>
        /// Each read builds a new one-element array holding MenuAuthority's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation { get { return new MenuAuthority[1]; } }
        public override string AuthorityCode { get { return "ControlPoints"; } }
        public override bool UseAuthorityControlTemplate { get => true; }
        public NewControlPointPageBase(params TypedParameter[] parameters)
        {
            this.InitViewModel<NewControlPointViewModel>(parameters);
        }
    }
}
