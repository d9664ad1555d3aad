/*
 * Page whose XAML is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditListPage : AuditListPageBase
    {
        public AuditListPage()
        {
            // XAML-named elements are null before this runs.
            InitializeComponent();
        }
    }
}
