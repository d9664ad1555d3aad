/*
 * Declares the two steps of code verification: asking for a code to be sent, then checking a
 * submitted code, which answers with a bool.
 */
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Login
{
    public interface IVerificationService
    {
        Task<ServiceResult<object>> SendVerificationCode(VerificationCodeRequestDto codeRequest);

        Task<ServiceResult<bool>> CheckVerificationCode(VerificationCodeVerifyDto verifyRequest);
    }
}
