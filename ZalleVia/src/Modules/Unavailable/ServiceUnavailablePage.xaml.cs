/*
 * XAML-compiled page whose constructor only builds the controls declared in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Unavailable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceUnavailablePage : ServiceUnavailablePageBase
    {
		public ServiceUnavailablePage()
		{
			// Must run before any named XAML element is used.
			InitializeComponent();                 
		}        
    }
}
