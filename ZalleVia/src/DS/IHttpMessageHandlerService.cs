namespace ZalleVia.DS
{
    public interface IHttpMessageHandlerService
    {
        /// <summary>
        /// Returns the platform's HttpMessageHandler, untyped; callers cast it.
        /// </summary>
        object GetNativeHttpMessageHandler();
    }
}
