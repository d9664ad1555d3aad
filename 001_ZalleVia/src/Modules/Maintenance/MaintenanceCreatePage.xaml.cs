using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;
using ZalleVia.Core.Navigation;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Globalization;
using ZalleVia.CustomControls;
using Lottie.Forms;

namespace ZalleVia.Modules.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenanceCreatePage : MaintenanceCreatePageBase
    {
        /// <summary>
        /// Autofac matches a TypedParameter by type rather than name, so externalId fills a string
        /// constructor argument.
        /// </summary>
        public MaintenanceCreatePage(string externalId)
         : base(new TypedParameter(typeof(string), externalId))
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Non-generic base lets the XAML root name this page type without type arguments.
    /// </summary>
    public class MaintenanceCreatePageBase : ContentBasePage<MaintenanceCreateViewModel>
    {
        public MaintenanceCreatePageBase(params TypedParameter[] parameters)
         : base(parameters)
        {
        }
    }
}
