/*
 * Xamarin.Forms page with two constructors, one of which hands a control point id to its base
 * class.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewControlPointPage : NewControlPointPageBase
    {
        public NewControlPointPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps the id in an Autofac TypedParameter, which is matched by its string type.
        /// </summary>
        public NewControlPointPage(string controlPointId)
            : base(new TypedParameter(typeof(string), controlPointId))
        {
            InitializeComponent();
        }
    }
}
