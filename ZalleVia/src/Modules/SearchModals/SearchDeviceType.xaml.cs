/*
 * XAML-compiled page code-behind that builds its controls, then calls FocusCustom on searchLabel.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchDeviceType : SearchDeviceTypeBase
    {
        public SearchDeviceType()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which assigns searchLabel from the XAML.
            searchLabel.FocusCustom();
        }
    }
}
