/*
 * Detail page for a completed ticket: it initializes its view model from the constructor's Autofac
 * parameters and overrides the base page's authority settings.
 */
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Essentials;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
	public class CompletedTicketDetailBase : BaseViewPage
	{
		public CompletedTicketDetailBase(params TypedParameter[] parameters)
		{
			InitViewModel<CompletedTicketDetailViewModel>(parameters);
		}


		/// <summary>
		/// A one-element array holding MenuAuthority's default value, created anew on each read.
		/// </summary>
		public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

		public override string AuthorityCode => "Ticket";

		public override bool UseAuthorityControlTemplate => false;
	}
}
