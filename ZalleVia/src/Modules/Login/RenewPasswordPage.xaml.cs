/*
 * Builds the password renewal page, passing the credential and expiry time to its base as Autofac
 * typed parameters.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RenewPasswordPage : RenewPasswordPageBase
	{
		public RenewPasswordPage(string credential, int expireTime) :
			base(new TypedParameter(typeof(string), credential), new TypedParameter(typeof(int), expireTime))
		{
			// Loads the compiled XAML layout once the base constructor has run.
			InitializeComponent();
		}
	}
}
