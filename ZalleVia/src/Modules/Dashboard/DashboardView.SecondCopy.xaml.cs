/*
 * Declares the compiled dashboard page, whose constructor loads its markup, on a base page typed
 * to DashboardViewModel.
 */
using ZalleVia.Core.View;
using ZalleVia.CustomControls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardView : DashboardViewBase
    {
        public DashboardView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Fixes BaseContentPage to DashboardViewModel so the partial page class derives from a plain,
    /// non-generic type.
    /// </summary>
    public class DashboardViewBase : BaseContentPage<DashboardViewModel>
    {
    }
}
