/*
 * Code-behind for a XAML-defined view deriving from DebitListBase, with its XAML compiled at build
 * time.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class DebitListView : DebitListBase
    {
        public DebitListView()
        {
            // Builds the elements declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
