/*
 * Builds the startup page by passing an optional selected site to the base class as an Autofac
 * typed parameter, then loads the page's compiled XAML layout.
 */
using Plugin.FirebasePushNotification;
using ZalleVia.Core.ViewModel;
using Autofac;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Task = System.Threading.Tasks.Task;
using ZalleVia.Globalization;
using ZalleVia.Entities;

namespace ZalleVia.Modules
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppStartupPage : AppStartupPageBase
    {
        /// <summary>
        /// The type is given explicitly because selectedSite defaults to null, and a null value has
        /// no runtime type to read.
        /// </summary>
        public AppStartupPage(SiteItem selectedSite = null) : base(new TypedParameter(typeof(SiteItem), selectedSite))
        {
            this.InitializeComponent();  
        }
    }
}
