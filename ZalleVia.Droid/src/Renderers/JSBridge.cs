using System;
using Android.Webkit;
using Java.Interop;
using ZalleVia.CustomControls;

namespace ZalleVia.Droid.Renderers
{
    /// <summary>
    /// The payment page's jsBridge: what the page passes to invokeAction goes to the PaymentWebView
    /// that the renderer shows.
    /// </summary>
    public class JSBridge : Java.Lang.Object
    {
        readonly WeakReference<PaymentWebViewRenderer> renderer;

        public JSBridge(PaymentWebViewRenderer renderer)
        {
            this.renderer = new WeakReference<PaymentWebViewRenderer>(renderer);
        }

        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            if (renderer.TryGetTarget(out var paymentWebViewRenderer) && paymentWebViewRenderer.Element is PaymentWebView paymentWebView)
                paymentWebView.JavascriptBridgeInvoked(data);
        }
    }
}
