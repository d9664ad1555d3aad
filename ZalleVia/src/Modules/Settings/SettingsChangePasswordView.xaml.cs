/*
 * Constructs a page whose layout comes from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsChangePasswordView : SettingsChangePasswordViewBase
    {
        public SettingsChangePasswordView()
        {
            // Builds the XAML-declared elements; named element fields stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
