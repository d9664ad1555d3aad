/*
 * View page that binds CollectionListViewModel when constructed, turns off the top margin, and
 * reports the "CollectionEntry" authority code without using the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionListBase : BaseViewPage
    {
        public CollectionListBase()
        {
            this.InitViewModel<CollectionListViewModel>();
            IsTopMarginEnabled = false;
        }
        /// <summary>
        /// Each read builds a new one-element array holding MenuAuthority's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "CollectionEntry";

        public override bool UseAuthorityControlTemplate => false;
    }
}
