/*
 * Compiled XAML page whose constructors either forward a string id to the base as an Autofac
 * parameter or pass none, then load the markup.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlListCreatePage : ControlListCreatePageBase
    {
        /// <summary>
        /// A TypedParameter is matched by the string type, not by parameter name.
        /// </summary>
        public ControlListCreatePage(string id) : base(new TypedParameter(typeof(string), id))
        {
            InitializeComponent();
        }

        public ControlListCreatePage() : base()
        {
            InitializeComponent();
        }
    }
}
