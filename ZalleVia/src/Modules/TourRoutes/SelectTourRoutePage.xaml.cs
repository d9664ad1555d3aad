/*
 * Code-behind for a XAML page whose markup is compiled at build time and loaded by the
 * constructor.
 */
using ZalleVia.Modules.TourRoutes.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTourRoutePage : SelectTourRoutePageBase
    {
        /// <summary>
        /// The base constructor runs first, then InitializeComponent builds the controls declared
        /// in the XAML.
        /// </summary>
        public SelectTourRoutePage() : base()
            => InitializeComponent();
    }
}
