/*
 * Hosts the new-visitor screen, taking its view model and authority settings from
 * NewVisitorPageBase and loading the compiled XAML.
 */
using System.Xml.Serialization;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Visitors;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Visitors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewVisitorPage : NewVisitorPageBase
    {
        public NewVisitorPage() : base()
        {
            // The base constructor has already created the view model by this point.
            InitializeComponent();
        }
    }
}
