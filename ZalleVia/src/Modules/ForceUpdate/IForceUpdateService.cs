/*
 * Declares one asynchronous ForceUpdate call that returns a boolean inside a ServiceResult.
 */
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.ForceUpdate
{
    public interface IForceUpdateService
    {
        Task<ServiceResult<bool>> ForceUpdate();
    }
}
