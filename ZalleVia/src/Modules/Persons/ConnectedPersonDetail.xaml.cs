using ZalleVia.Entities;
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

		/// <summary>
		/// Autofac matches these arguments by type, so the only string parameter receives profileExternalId.
		/// </summary>
		public ConnectedPersonDetail (string profileExternalId, SecurityGroupDto permission) : base(new Autofac.TypedParameter(typeof(string), profileExternalId), new Autofac.TypedParameter(typeof(SecurityGroupDto), permission))
		{
			InitializeComponent ();
		}
	}
}
