/*
 * Code-behind that builds this view from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]    
    public partial class BankList : BankListBase
    {
        public BankList()
        {
            // Builds the XAML elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
