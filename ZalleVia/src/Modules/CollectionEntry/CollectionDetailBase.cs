/*
 * Page for a collection entry's details that creates a CollectionDetailViewModel from the given
 * Autofac typed parameters. It reports to BaseViewPage the authority code CollectionEntry, lists
 * NotAllowed as the authority that is unauthorized for navigation, and turns on the authority
 * control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionDetailBase : BaseViewPage
    {
        public CollectionDetailBase(params TypedParameter[] parameters)
        {
            InitViewModel<CollectionDetailViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                return new MenuAuthority[]
                {
                    MenuAuthority.NotAllowed,
                };
            }
        }

        public override string AuthorityCode
        {
            get
            {
                return "CollectionEntry";
            }
        }

        public override bool UseAuthorityControlTemplate => true;
    }
}
