/*
 * Compiled XAML page whose constructor passes an optional external id to its base as an Autofac
 * string-typed parameter.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateAuditRecordPage : CreateAuditRecordPageBase
    {
        /// <summary>
        /// The typed parameter is built even for the empty default id.
        /// </summary>
        public CreateAuditRecordPage(string externalId = "") : base(new TypedParameter(typeof(string), externalId))
        {
            InitializeComponent();
        }
    }
}
