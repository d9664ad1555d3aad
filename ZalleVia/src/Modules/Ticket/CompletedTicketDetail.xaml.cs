/*
 * Code-behind page that hands an external id and a SecurityGroupDto to its base as Autofac typed
 * parameters, then loads its XAML.
 */
using ZalleVia.Entities;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CompletedTicketDetail : CompletedTicketDetailBase
	{
		/// <summary>
		/// Autofac TypedParameter matches by type, so each argument must be the only one of its
		/// type.
		/// </summary>
		public CompletedTicketDetail(string externalId, SecurityGroupDto permission) :
				base(new Autofac.TypedParameter(typeof(string), externalId),
                     new Autofac.TypedParameter(typeof(SecurityGroupDto), permission))
		{
			InitializeComponent ();
		}
	}
}
