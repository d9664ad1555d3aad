using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.OutgoingShipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutgoingShipmentsPage
    {
        /// <summary>
        /// The base class, OutgoingShipmentsPageBase, is declared by the XAML root element.
        /// </summary>
        public OutgoingShipmentsPage() : base()
        {
            // Builds the XAML tree, which binds through this page's BindingContext.
            InitializeComponent();
        }
    }
}
