/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeveloperOptionsView : DeveloperOptionsViewBase
    {
        public DeveloperOptionsView()
        {
            // Named XAML elements are null until this call builds them.
            InitializeComponent();
        }
    }
}
