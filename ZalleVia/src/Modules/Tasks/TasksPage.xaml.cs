/*
 * Code-behind for a compiled-XAML page whose constructor runs the base constructor, then builds
 * its markup.
 */
using ZalleVia.CustomControls;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace ZalleVia.Modules.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskListPage : TaskListPageBase
    {
        public TaskListPage() : base()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }

    }
}
