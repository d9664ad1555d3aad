/*
 * Declares one asynchronous check that reports, as a boolean, whether the site is pending.
 */
using ZalleVia.Core.Service;
using System.Threading.Tasks;

namespace ZalleVia.Modules.DebtInformation
{
    public interface IDebtInformationService
    {
        Task<ServiceResult<bool>> IsSitePending();
    }
}
