using ZalleVia.Modules.Audit.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditFillingPage : AuditFillingPageBase
    {
    }
}
