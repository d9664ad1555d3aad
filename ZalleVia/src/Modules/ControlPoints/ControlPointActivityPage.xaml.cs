/*
 * Code-behind for a compiled XAML page that hands an activity id to its base as an Autofac
 * parameter and exposes a typed binding context.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointActivityPage : ControlPointActivityPageBase
    {
        private ControlPointActivityPageBase ControlPointActivityPageRoot;

        /// <summary>
        /// The cast throws if the binding context is not a ControlPointActivityViewModel.
        /// </summary>
        public new ControlPointActivityViewModel BindingContext => (ControlPointActivityViewModel)base.BindingContext;

        public ControlPointActivityPage(string activityId) : base(new TypedParameter(typeof(string), activityId))
        {
            InitializeComponent();
        }
    }
}
