/*
 * Hands the audit and audit form ids to the base class as Autofac named parameters, then loads the
 * page's compiled XAML.
 */
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditFillingPage : AuditFillingPageBase
    {
        public AuditFillingPage(string auditExternalId, string auditFormExternalId) : base(new NamedParameter("auditExternalId", auditExternalId), new NamedParameter("auditFormExternalId", auditFormExternalId))
        {
            // Runs only after the base constructor has received both named parameters.
            InitializeComponent();
        }
    }
}
