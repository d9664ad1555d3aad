/*
 * Web view that receives messages from page JavaScript and responds to payment success or
 * card-read requests.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class PaymentWebView : WebView
    {
        /// <summary>
        /// Substrings are checked in order, so a message containing both PaymentSuccess and
        /// startread only raises the success event. That event is sent on the main thread.
        /// </summary>
        public void JavascriptBridgeInvoked(string data)
        {
            if (data.Contains("PaymentSuccess"))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Utility.Event.Send("CreditCardPaymentComplete");
                });
            }
            else if (data.Contains("startread")) // js'ten gelen kart okutma isteği
            {
                ReadCard();
            }
            else if (data.Contains("ResizeMode"))
            {
            }
            else if (data.Contains("PaymentFail"))
            {
            }
        }

        void ReadCard()
        {
            DependencyService.Get<DS.IPayService>().Read(); 
        }
    }
}
