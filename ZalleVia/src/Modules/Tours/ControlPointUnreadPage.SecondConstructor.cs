using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("Modules/Tours/ControlPointUnreadPage.xaml")]
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
	    /// <summary>
	    /// Builds the unread-checkpoint screen; CommonInitialize runs before InitializeComponent so
	    /// base setup precedes the view tree built here.
	    /// </summary>
	    public ControlPointUnreadPage ()
		{
			CommonInitialize();
			InitializeComponent();
		}
    }
}
