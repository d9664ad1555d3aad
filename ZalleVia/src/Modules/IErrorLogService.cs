/*
 * Declares a single asynchronous call that sends an ErrorLogDto and returns an untyped result.
 */
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules
{
    public interface IErrorLogService
    {
        Task<ServiceResult<object>> Log(ErrorLogDto log);
    }
}
