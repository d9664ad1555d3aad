using ZalleVia.Entities;
using ZalleVia.Modules.Audit.Models;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditFillingPage : AuditFillingPageBase
    {
    }
}
