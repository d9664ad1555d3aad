/*
 * Empty interface that declares no members to implement.
 */
namespace ZalleVia.Core.Service
{
    public interface IServiceBase
    {
    }
}
