/*
 * A login page that creates its SmsVerificationViewModel from the given parameters and opts out of
 * the authority template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Login
{
    public class SmsVerificationBase : BaseViewPage
	{
		/// <summary>
		/// Parameters are passed unchanged to InitViewModel.
		/// </summary>
		public SmsVerificationBase(params TypedParameter[] parameters)
		{
			InitViewModel<SmsVerificationViewModel>(parameters);
		}

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

        public override string AuthorityCode => string.Empty;

        public override bool UseAuthorityControlTemplate => false;
	}
}
