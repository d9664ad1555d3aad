/*
 * Code-behind for a XAML view deriving from CollectionListBase, with its markup compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.CollectionEntry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionListView : CollectionListBase
    {
        public CollectionListView()
        {
            // Builds the XAML-defined layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
