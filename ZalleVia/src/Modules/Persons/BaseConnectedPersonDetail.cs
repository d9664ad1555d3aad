/*
 * A detail page that builds a ConnectedPersonDetailViewModel from the given Autofac parameters and
 * declares the "Person" authority code.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Persons
{
    public class BaseConnectedPersonDetail : BaseViewPage
    {
        public BaseConnectedPersonDetail(params Autofac.TypedParameter[] param)
        {
            InitViewModel<ConnectedPersonDetailViewModel>(param);
        }
        /// <summary>
        /// A new one-element array holding the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "Person";
        public override bool UseAuthorityControlTemplate => true;
    }
}
