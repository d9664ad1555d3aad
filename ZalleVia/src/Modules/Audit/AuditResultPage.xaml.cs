/*
 * Builds an audit result page, passing the given result to the base constructor as an Autofac
 * parameter matched by its type.
 */
using ZalleVia.Modules.Audit.Models;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditResultPage
    {
        public AuditResultPage(AuditResultDto auditResult) : base(new TypedParameter(typeof(AuditResultDto), auditResult))
        {
            InitializeComponent();
        }
    }
}
