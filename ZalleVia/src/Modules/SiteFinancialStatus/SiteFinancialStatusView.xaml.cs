/*
 * Code-behind for a compiled XAML page derived from SiteFinancialStatusBase.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SiteFinancialStatusView : SiteFinancialStatusBase
    {
        public SiteFinancialStatusView()
        {
            // Builds the controls declared in the XAML; without this call the page shows none of
            // them.
            InitializeComponent();
        }
    }
}
