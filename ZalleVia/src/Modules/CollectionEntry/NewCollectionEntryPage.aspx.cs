/*
 * Base page for a new collection entry: its constructor attaches a NewCollectionEntryViewModel,
 * and its overrides report the authority code, menu authorities unauthorized for navigation, and
 * use of the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CollectionEntry
{
    public class NewCollectionEntryBase : BaseViewPage
    {
        public NewCollectionEntryBase()
        {
            this.InitViewModel<NewCollectionEntryViewModel>();
        }

        /// <summary>
        /// Returns a new array on each read, listing both the read-only and the no-authority
        /// values.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation =>
            new[] {MenuAuthority.OnlyRead, MenuAuthority.UnAuthority};

        public override string AuthorityCode => "CollectionEntry";
        public override bool UseAuthorityControlTemplate => true;

    }
}
