/*
 * Code-behind for the facility list page; InitializeComponent loads the XAML layout, and
 * FacilityListBase supplies the view model and access settings.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Facilities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacilityListView : FacilityListBase
    {
        public FacilityListView()
        {
            InitializeComponent();
        }        
    }
}
