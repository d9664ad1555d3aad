/*
 * Code-behind for a page that loads its compiled XAML layout when built and takes its view model
 * type from an empty, non-generic intermediate base.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlPoints.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourRoutePage : NewTourRoutePageBase
    {
        public NewTourRoutePage()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Fixes the generic base page's view model type to NewTourRouteViewModel and adds no members.
    /// </summary>
    public class NewTourRoutePageBase : BaseContentPage<NewTourRouteViewModel>
    {
    }
}
