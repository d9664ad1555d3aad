/*
 * A page that tells its base page it has no unauthorized navigation types, an empty authority code
 * and no authority control template. It binds a view model that has a single command.
 */
using System.Windows.Input;
using ZalleVia.Core.View; 
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZalleVia.Core.ViewModel; 

namespace ZalleVia.Modules
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPrintView : BaseViewPage
    {
        public override ZalleVia.Modules.Menu.MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode
        {
            get { return ""; }
        }

        public override bool UseAuthorityControlTemplate
        {
            get { return false; }
        }

        public TestPrintView()
        {
            InitViewModel<TestPrintViewModel>();
            InitializeComponent();
        }
    }

    public class TestPrintViewModel : BaseViewModel
    {
        public ICommand TestCommand { get; set; }

        /// <summary>
        /// Analytics is off by default and the title is empty. Both are passed unchanged to the
        /// base view model.
        /// </summary>
        public TestPrintViewModel(Page currentPage, bool useGoogleAnalytics = false, string googleAnalyticsTitle = "") : base(currentPage, useGoogleAnalytics, googleAnalyticsTitle)
        {
            TestCommand = new Command(() =>
             {
                 // Execution pauses here when a debugger is attached. The command does nothing
                 // else.
                 System.Diagnostics.Debugger.Break();
             });
        }
    }
}
