/*
 * Builds a compiled-XAML maintenance creation page, handing the maintenance DTO and external id to
 * its base class as Autofac typed parameters.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenanceCreateFormPage : MaintenanceCreateFormPageBase
    {
        /// <summary>
        /// Each TypedParameter is keyed by its type, so the string externalId is identified by
        /// being the only string argument supplied.
        /// </summary>
        public MaintenanceCreateFormPage(Models.MaintenanceDetailDto maintenance, string externalId): base(new TypedParameter(typeof(Models.MaintenanceDetailDto), maintenance), new TypedParameter(typeof(string), externalId))
        {
            // This runs after the base constructor has received both parameters.
            InitializeComponent();
        }
    }
}
