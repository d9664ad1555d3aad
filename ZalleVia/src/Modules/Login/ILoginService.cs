/*
 * Declares asynchronous authentication calls: credential check, impersonation, token refresh, user
 * lookup, and a password reset that involves a verification-code request and a reset call. It also
 * defines credential kinds numbered 0 to 3.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Login
{
    public interface ILoginService
    {
        /// <summary>
        /// twoFactorValue is optional, so a call can pass only mail and pass.
        /// </summary>
        Task<ServiceResult<AuthenticationResponseDto>> CheckUser(string mail, string pass, string twoFactorValue = "");
        Task<ServiceResult<AuthenticationResponseDto>> ImpersonateUser(string mail);
        Task<ServiceResult<AuthenticationResponseDto>> RefreshToken();
        Task<ServiceResult<User>> GetUser();
        Task<ServiceResult<object>> SendVerificationCodeForResetPassword(RequestResetPasswordDto request, string reCaptchaResponse);
        Task<ServiceResult<object>> ResetPassword(ResetPasswordDto resetPasswordDto);
    }

    public enum CredentialType
    {
        /// <summary>
        /// EmailAddress is 0, so an unset CredentialType reads as EmailAddress.
        /// </summary>
        EmailAddress = 0,
        PhoneNumber = 1,
        Facebook = 2,
        Google = 3
    }
}
