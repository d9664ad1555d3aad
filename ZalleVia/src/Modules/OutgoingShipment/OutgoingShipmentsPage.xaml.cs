/*
 * Outgoing shipments list page: the base class creates an OutgoingShipmentsViewModel and declares
 * the authority code and control template used for access checks.
 */
using Xamarin.Forms.Xaml;
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.OutgoingShipment
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OutgoingShipmentsPage : OutgoingShipmentsPageBase
	{
		public OutgoingShipmentsPage() : base()
		{
			InitializeComponent();
		}
	}

	public class OutgoingShipmentsPageBase : BaseViewPage
	{
		public OutgoingShipmentsPageBase(params TypedParameter[] parameters) => InitViewModel<OutgoingShipmentsViewModel>(parameters);

		#region Override Methods

		public override string AuthorityCode => "ShipmentOutgoing";

		public override bool UseAuthorityControlTemplate => true;

		public override MenuAuthority[] UnauthorizedTypesForNavigation
		{
			// Builds a new one-element array holding MenuAuthority's default value on every read.
			get { return new MenuAuthority[1]; }
		}

		#endregion
	}
}
