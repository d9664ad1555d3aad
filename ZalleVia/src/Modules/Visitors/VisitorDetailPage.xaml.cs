/*
 * Builds the page from an external id, handing the id to the base class before loading the page's
 * compiled XAML layout.
 */
using ZalleVia.Core;
using ZalleVia.Modules.Main;
using Autofac;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Visitors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitorDetailPage : VisitorDetailPageBase
    {
        private VisitorDetailPageBase VisitorDetailPageRoot;

        /// <summary>
        /// The id is wrapped in an Autofac TypedParameter, which Autofac matches to a string
        /// constructor parameter by its type rather than by its name.
        /// </summary>
        public VisitorDetailPage(string visitorExternalId) : base(new TypedParameter(typeof(string), visitorExternalId))
        {
            InitializeComponent();
        }
    }
}
