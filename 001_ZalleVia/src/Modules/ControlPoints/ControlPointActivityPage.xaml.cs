using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointActivityPage : ControlPointActivityPageBase
    {
        /// <summary>
        /// The activity id goes to the base as a string-typed Autofac parameter, so resolution
        /// matches it by type.
        /// </summary>
        public ControlPointActivityPage(string activityId) : base(new TypedParameter(typeof(string), activityId))
        {
            // Loads the compiled XAML; runs after the base constructor has received the id.
            InitializeComponent();
        }
    }
}
