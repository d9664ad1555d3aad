/*
 * Compiled XAML detail page built either empty or from an account DTO and security-group
 * permission, which go to the base class as Autofac typed parameters.
 */
using ZalleVia.Entities;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CurrentAccount
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrentAccountDetail : BaseCurrentAccountDetail
	{
		public CurrentAccountDetail()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each TypedParameter is matched by its declared type, so the DTO and permission need not
		/// follow the base constructor's parameter names.
		/// </summary>
		public CurrentAccountDetail(CurrentAccountDto dto, SecurityGroupDto permission)
			: base(new TypedParameter(typeof(CurrentAccountDto), dto), new TypedParameter(typeof(SecurityGroupDto), permission))
		{
			InitializeComponent();
		}
	}
}
