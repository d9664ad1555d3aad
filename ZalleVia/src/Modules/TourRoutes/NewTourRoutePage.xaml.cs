/*
 * Code-behind for a compiled XAML page that loads its markup with or without a route id.
 */
using Autofac;
using ZalleVia.Modules.TourRoutes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourRoutePage :  NewTourRoutePageBase
    {
        public NewTourRoutePage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Autofac's TypedParameter matches by type rather than by name, so the id fills a
        /// string-typed parameter.
        /// </summary>
        public NewTourRoutePage(string tourRouteId) : base(new TypedParameter(typeof(string), tourRouteId))
        {
            InitializeComponent();
        }
    }
}
