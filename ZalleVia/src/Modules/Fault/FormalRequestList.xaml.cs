/*
 * Constructs the FaultsPage partial class and loads its XAML layout, which the attribute compiles
 * at build time.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Fault
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaultsPage : FaultsPageBase
    {        
        public FaultsPage()
        {
            // Builds the XAML-defined elements; the page's named controls stay null until this
            // call runs.
            InitializeComponent();          
        }
    }
}
