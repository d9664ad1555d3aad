using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]


    public partial class ConnectedPersonDetail : ZalleVia.Modules.Persons.BaseConnectedPersonDetail
	{
		public ConnectedPersonDetail ()
		{
			// Builds the controls declared in XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
