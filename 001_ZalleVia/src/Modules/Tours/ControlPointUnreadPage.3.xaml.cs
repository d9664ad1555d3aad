using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
        private ControlPointUnreadPageBase ControlPointUnreadPageRoot;

        void __InitComponentRuntime()
        {
            LoadFromXaml (this, typeof(ControlPointUnreadPage));
            // Binds the field to the XAML element named "ControlPointUnreadPageRoot"; this must
            // run after LoadFromXaml, because the name only resolves once the page tree exists.
            ControlPointUnreadPageRoot = this.FindByName<ZalleVia.Modules.Tours.ControlPointUnreadPageBase> ("ControlPointUnreadPageRoot");
        }
    }
}
