using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Fault
{    
    public partial class FaultsPage : FaultsPageBase
    {
       
    }
}
