using ZalleVia.CustomControls;
using Xamarin.Forms;

namespace ZalleVia.Modules.Fault
{
    public partial class FaultsPage : FaultsPageBase
    {
    }
}
