/*
 * Code-behind for a compiled Xamarin.Forms XAML page; construction builds its declared visual
 * tree.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SiteDetailView : SiteDetailViewBase
    {
        public SiteDetailView()
        {
            // Must run before any XAML-named element is used.
            InitializeComponent();
        }
    }
}
