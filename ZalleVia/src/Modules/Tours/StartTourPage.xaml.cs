/*
 * Builds the compiled XAML tour-start page, passing the route id to the base class as an Autofac
 * string-typed parameter.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartTourPage : StartTourPageBase
    {
        public StartTourPage(string tourRouteId) :
            base(new[] { new TypedParameter(typeof(string), tourRouteId) })
        {
            // The base constructor has already run with the parameter by the time the XAML
            // controls are created.
            InitializeComponent();
        }
    }
}
