/*
 * Language settings page whose base class sets up its view model and returns empty or null
 * authority values, leaving the XAML class to load its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Settings
{
    public class LanguageSettingPageBase : Core.View.BaseViewPage
    {
        public LanguageSettingPageBase()
        {
            // Base constructors run first, so this view model exists before InitializeComponent
            // loads the XAML.
            InitViewModel<LanguageSettingPageViewModel>();
        }

        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettingPage : LanguageSettingPageBase
    {
        public LanguageSettingPage()
        {
            InitializeComponent();
        }
    }
}
