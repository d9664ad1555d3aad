/*
 * Posts verification requests to two account endpoints, one to send a code and one to verify it,
 * each through an API caller with fallback and retry policies.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Login
{
    public class VerificationService : BaseService, IVerificationService
    {
        public Task<ServiceResult<object>> SendVerificationCode(VerificationCodeRequestDto codeRequest)
        {
            // Task.Run starts the post on the thread pool, and the returned task completes with
            // the ServiceResult from the post.
            return Task.Run<ServiceResult<object>>(() =>
            {
                return new ApiCallerBuilder<object>("/verificationcode", new AccountRequestHelper<object>())
                  .UseFallBackPolicy()
                  .UseRetryPolicy()
                  .PostAsync(codeRequest);
            });
        }

        public Task<ServiceResult<bool>> CheckVerificationCode(VerificationCodeVerifyDto verifyRequest)
        {
            return Task.Run<ServiceResult<bool>>(() =>
            {
                return new ApiCallerBuilder<bool>("/verificationcode/verify", new AccountRequestHelper<bool>())
                  .UseFallBackPolicy()
                  .UseRetryPolicy()
                  .PostAsync(verifyRequest);
            });
        }
    }
}
