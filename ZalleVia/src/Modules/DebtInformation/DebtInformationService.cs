/*
 * Fetches a boolean from api/site/isPending with a GET request built with fallback and retry
 * policies, run on the thread pool through Task.Run.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;

namespace ZalleVia.Modules.DebtInformation
{
    public class DebtInformationService : IDebtInformationService
    {
        public Task<ServiceResult<bool>> IsSitePending()
        {
            return Task.Run(() => new ApiCallerBuilder<bool>("api/site/isPending").UseFallBackPolicy().UseRetryPolicy().GetAsync());
        }
    }
}
