/*
 * Modal page built from compiled XAML that calls FocusCustom on its search label during
 * construction.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchDeviceBrand : SearchDeviceBrandBase
    {
        public SearchDeviceBrand()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates searchLabel.
            searchLabel.FocusCustom();
        }
    }
}
