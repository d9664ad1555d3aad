/*
 * Xamarin.Forms page with compiled XAML whose constructors differ only in what they hand the base
 * class before loading the markup.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskPage : TaskPageBase
    {
        public TaskPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// taskId reaches the base wrapped as an Autofac TypedParameter matched by the type string.
        /// </summary>
        public TaskPage(string taskId) : base(new TypedParameter(typeof(string), taskId))
        {
            InitializeComponent();
        }
    }
}
