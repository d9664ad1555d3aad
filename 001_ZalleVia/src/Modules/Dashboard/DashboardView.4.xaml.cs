using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.NFC;
using ZalleVia.Core.View;
using ZalleVia.Utility;
using Syncfusion.SfChart.XForms;
using static ZalleVia.Modules.Dashboard.DashboardViewModel;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.GateOperator;
using ZalleVia.Core.Animations;
using ZalleVia.Events;
using ZalleVia.Core.View.UIElement;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Shared.Extensions;
using ZalleVia.Modules.Invoice;
using ZalleVia.Modules.UnpaidInvoices;

namespace ZalleVia.Modules.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardView : DashboardViewBase
    {
        /// <summary>
        /// Only loads the compiled XAML layout. The page adds no logic of its own beyond what
        /// DashboardViewBase provides.
        /// </summary>
        public DashboardView()
        {
            InitializeComponent();
        }
    }
}
