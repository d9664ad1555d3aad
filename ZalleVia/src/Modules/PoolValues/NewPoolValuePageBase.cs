/*
 * Page base that builds a NewPoolValueViewModel from the given Autofac parameters and declares its
 * "PoolValues" authority settings.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.PoolValues
{
    public class NewPoolValuePageBase : BaseViewPage
    {
        public NewPoolValuePageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewPoolValueViewModel>(parameters);
        }

        /// <summary>
        /// Returns a fresh one-element array holding MenuAuthority's default value on each read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "PoolValues";

        public override bool UseAuthorityControlTemplate => true;


    }
}
