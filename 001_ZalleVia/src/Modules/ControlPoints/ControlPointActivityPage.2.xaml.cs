using ZalleVia.Common;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Modules.ControlPoints.ApiServices;
using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Repo.Services.ErrorLog;
using ZalleVia.Services.Asset;
using ZalleVia.Services.FaultReq;
using ZalleVia.Services.Sentry.Monile.Services;
using ZalleVia.Views.BaseViews;
using ZalleVia.Views.Mediator;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointActivityPage : ControlPointActivityPageBase
    {
        /// <summary>
        /// Page constructor; all view and binding setup lives in the XAML, which is compiled ahead
        /// of time because of the XamlCompilation attribute on this class.
        /// </summary>
        public ControlPointActivityPage()
        {
            // Must run before any named XAML element is touched, since it creates and wires those
            // fields.
            InitializeComponent();
        }
    }
}
