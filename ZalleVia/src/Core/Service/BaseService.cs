namespace ZalleVia.Core.Service
{
    /// <summary>
    /// Base of the module services; each call goes through ApiCallerBuilder.
    /// </summary>
    public abstract class BaseService
    {
    }
}
