using ZalleVia.ConstClasses;
using ZalleVia.DynamicComponents;
using ZalleVia.Entities;
using ZalleVia.Shared;
using ZalleVia.Shared.Services.Abstract;
using Autofac;
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CurrentAccount
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrentAccountDetail : BaseCurrentAccountDetail
	{
		/// <summary>
		/// The base receives both values as Autofac typed parameters, matched by type rather than
		/// position, so each type must appear once.
		/// </summary>
		public CurrentAccountDetail(CurrentAccountDto dto, SecurityGroupDto permission)
			: base(new TypedParameter(typeof(CurrentAccountDto), (object)dto), new TypedParameter(typeof(SecurityGroupDto), (object)permission))
		{
			InitializeComponent();
		}
	}
}
