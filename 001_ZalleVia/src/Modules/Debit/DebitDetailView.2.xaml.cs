using System.Drawing.Imaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebitDetailView : DebitDetailViewBase
    {
        public DebitDetailView()
        {
            // Builds the XAML layout, whose StaticResource converters must already exist in app
            // resources.
            InitializeComponent();
        }
    }
}
