/*
 * Base page for the pool values list that builds its PoolValuesViewModel from Autofac typed
 * parameters and declares authority code "PoolValues" without the authority control template.
 */
using ZalleVia.Core.View;

namespace ZalleVia.Modules.PoolValues
{
    public class PoolValuesPageBase : BaseViewPage
    {
        public PoolValuesPageBase(params Autofac.TypedParameter[] parameters)
        {
            InitViewModel<PoolValuesViewModel>(parameters);
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[1];

        public override string AuthorityCode => "PoolValues";
        public override bool UseAuthorityControlTemplate => false;
    }
}
