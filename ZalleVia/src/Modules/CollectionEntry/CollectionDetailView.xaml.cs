/*
 * Page for one collection entry, combining authority overrides from the base page with a view
 * model resolved for the entry's external id.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;


namespace ZalleVia.Modules.CollectionEntry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionDetailView : BaseViewPage
    {
        
        /// <summary>
        /// Each read builds a new one-element array.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation =>
            new[] { MenuAuthority.CollectionEntryAdd };

        public override string AuthorityCode => "CollectionEntry";

        public override bool UseAuthorityControlTemplate => true;

        public CollectionDetailView(string externalId)
        {
            // Autofac's TypedParameter supplies externalId to whichever view model constructor
            // parameter has type string.
            InitViewModel<CollectionDetailViewModel>(new Autofac.TypedParameter(typeof(string), externalId));
            InitializeComponent();
        }
    }
}
