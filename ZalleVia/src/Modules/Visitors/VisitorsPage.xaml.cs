/*
 * Code-behind for a page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Visitors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitorsPage : VisitorsPageBase
    {
        public VisitorsPage() : base()
        {
            // Builds the declared controls, after the base constructor has run.
            InitializeComponent();
        }
    }
}
