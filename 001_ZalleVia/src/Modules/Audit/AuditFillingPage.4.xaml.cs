using ZalleVia.CommonHelpers;
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using ZalleVia.Modules.Audit.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Audit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuditFillingPage : AuditFillingPageBase
    {
    }
}
