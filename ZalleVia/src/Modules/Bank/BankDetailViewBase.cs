/*
 * Page that wires BankDetailViewModel with the given constructor parameters and places itself
 * under the "Bank" authority code with the authority control template enabled.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Bank
{
	public class BankDetailViewBase : BaseViewPage
	{
		public BankDetailViewBase(params TypedParameter[] parameters) : base()
		{
			InitViewModel<BankDetailViewModel>(parameters);
		}

		public override MenuAuthority[] UnauthorizedTypesForNavigation
		{
			get
			{
				// Returns a one-element array whose element is the type's default value.
				return new MenuAuthority[1];
			}
		}

		public override string AuthorityCode
		{
			get
			{
				return "Bank";
			}
		}
		public override bool UseAuthorityControlTemplate
		{
			get
			{
				return true;
			}
		}
	}
}
