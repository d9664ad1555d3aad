/*
 * Supplies a new AndroidClientHandler on each call, returned as a plain object.
 */
using ZalleVia.DS;
using Xamarin.Android.Net;
using Xamarin.Forms.Internals;

namespace ZalleVia.Droid.DS
{
    public class NativeHttpHandler : IHttpMessageHandlerService
    {
        public object GetNativeHttpMessageHandler()
        {
            return new AndroidClientHandler();
        }
    }
}
