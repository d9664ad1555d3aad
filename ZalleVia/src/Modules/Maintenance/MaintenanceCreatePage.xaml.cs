/*
 * A compiled-XAML page that passes its external id to the base class as an Autofac typed
 * parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Globalization;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenanceCreatePage : MaintenanceCreatePageBase
    {
        /// <summary>
        /// TypedParameter is matched by type rather than by name, so the id fills string
        /// parameters.
        /// </summary>
        public MaintenanceCreatePage(string externalId)
         : base(new TypedParameter(typeof(string), externalId))
        {
            InitializeComponent();
        }
    }
}
