/*
 * Page that forwards an external id and an update flag to its base as Autofac typed parameters,
 * then loads its XAML and sets the maintenance list's item template.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Fault
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateFaultPage : CreateFaultPageBase
    {
        /// <summary>
        /// Autofac matches a TypedParameter by type, so each value goes to the one base dependency
        /// of type string or bool.
        /// </summary>
        public CreateFaultPage(string externalId, bool isUpdate = false) : base(new TypedParameter(typeof(string), externalId), new TypedParameter(typeof(bool), isUpdate))
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates appliedMaintenanceList from the
            // XAML.
            appliedMaintenanceList.ItemTemplate = CreateAppliedMaintenanceItemTemplate();
        }
    }
}
