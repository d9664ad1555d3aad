/*
 * Code-behind for a build-time-compiled XAML page that only loads its markup after the base
 * constructor runs.
 */
using ZalleVia.Modules.ControlPoints.Models;
using Plugin.NFC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointsPage : ControlPointsPageBase
    {
        public ControlPointsPage() : base()
        {
            // Creates the XAML-declared controls; named elements stay null until this returns.
            InitializeComponent();
        }
    }
}
