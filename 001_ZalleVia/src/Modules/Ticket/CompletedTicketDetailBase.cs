using ZalleVia.Core.AppResource;
using ZalleVia.Models.DataModel;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Ticket.Localizations;
using Autofac;
using Xamarin.Essentials;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using Xamarin.Forms;
using ZalleVia.Core.Constants;
using ZalleVia.Core.Helpers;

namespace ZalleVia.Modules.Ticket
{
	public class CompletedTicketDetailBase : BaseViewPage
	{
		public CompletedTicketDetailBase(params TypedParameter[] parameters)
		{
			InitViewModel<CompletedTicketDetailViewModel>(parameters);
		}


		/// <summary>
		/// One element, left at MenuAuthority's default value; this is not an empty array.
		/// </summary>
		public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

		/// <summary>
		/// nameof yields "Ticket", so renaming that MenuKey member changes this code.
		/// </summary>
		public override string AuthorityCode => nameof(MenuKey.Ticket);

		public override bool UseAuthorityControlTemplate => false;
	}
}
