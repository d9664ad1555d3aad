/*
 * Hosts a PaymentWebView in an Android WebView set up for a payment page, with JavaScript, DOM
 * storage, cookies including third-party ones, and no caching. When each page starts,
 * WebViewPayClient injects a cookie helper and a cookie. When the page finishes, it adds a global
 * invokeCSharpAction function that forwards to the JSBridge registered as "jsBridge". Card data
 * published on the "PaymentViewCreditCardRead" event is pushed into the page through
 * window.posPayment.mobileInjectionTest. Dispose removes the listener and the subscription, and it
 * cancels a pending card check on one device model.
 */
using Android.Content;
using Android.Net.Http;
using Android.OS;
using Android.Webkit;
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using static ZalleVia.Modules.Debit.CompensationDto;
using ZalleVia.Utility;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static ZalleVia.Utility.Event;

[assembly: ExportRenderer(typeof(PaymentWebView), typeof(PaymentWebViewRenderer))]
namespace ZalleVia.Droid.Renderers
{
	public class PaymentWebViewRenderer : WebViewRenderer
	{
		public PaymentWebViewRenderer(Context context) : base(context)
		{
		}

		public PaymentWebViewRenderer(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
		{
		}
		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
		{
			base.OnElementChanged(e);
			// Setup runs for every new PaymentWebView, not only the first, so the bridge and the
			// event subscription are renewed when the element changes.
			if (Control != null && e.NewElement is PaymentWebView webView)
			{
				Control.SetWebViewClient(new WebViewPayClient());

				Control.ClearSslPreferences();
				Control.Settings.SetAppCacheEnabled(false);
				Control.Settings.DatabaseEnabled = true;
				Control.Settings.DomStorageEnabled = true;
				Control.Settings.AllowFileAccessFromFileURLs = false;
				Control.Settings.AllowUniversalAccessFromFileURLs = false;
				// Together with the ClearCache calls in WebViewPayClient, this keeps pages from
				// being served from cache between loads.
				Control.Settings.CacheMode = CacheModes.NoCache;
				Control.Settings.AllowContentAccess = true;
				Control.Settings.AllowFileAccess = true;
				//enable javascript
				Control.Settings.JavaScriptEnabled = true;
				Control.Settings.JavaScriptCanOpenWindowsAutomatically = true;

				//enable cookies
				var cookieManager = global::Android.Webkit.CookieManager.Instance;
				cookieManager.SetAcceptCookie(true);
				cookieManager.SetAcceptThirdPartyCookies(Control, true);

				// The old bridge is removed before a new one bound to this renderer is registered
				// under the same name.
				if (e.OldElement != null)
					Control.RemoveJavascriptInterface("jsBridge");

				Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
				// Only URL sources are loaded here; other source kinds are left to the base
				// renderer.
				if (webView.Source is UrlWebViewSource urlSource)
					Control.LoadUrl(urlSource.Url);

				// Paired with the RemoveListener call in Dispose.
				AndroidBug5497WorkaroundForXamarinAndroid.Instance.AddListener();


				// This subscription is set up for every new element and released in Dispose.
				Event.Subscribe<CreditCardDto>("PaymentViewCreditCardRead", (CreditCardDto card) =>
				{
					// Card events may arrive off the UI thread, while WebView calls such as
					// EvaluateJavascript must run on it.
					Device.BeginInvokeOnMainThread(() =>
					{
                        if (string.IsNullOrWhiteSpace(card.CardHolderName)) card.CardHolderName = "Unreaded CardHolder Name";


						// Every value passes through ToJsString, so quotes or backslashes in card
						// fields stay inside JavaScript string literals instead of breaking the
						// call.
						string Js = "window.posPayment.mobileInjectionTest({cardNumber:" + ToJsString(card.CardNumber) + ",cardDate:" + ToJsString(card.ExpireDate) + ",cardFullName: " + ToJsString(card.CardHolderName) + "})";
                        Control.EvaluateJavascript(Js, null);
					});
				});
			}
		}

		/// <summary>
		/// Turns any value into a quoted, escaped JSON string literal. For example, null becomes
		/// "", and Ann "B" becomes "Ann \"B\"" with the outer quotes included.
		/// </summary>
		static string ToJsString(object value)
		{
			return JsonConvert.ToString(Convert.ToString(value));
		}

		protected override void Dispose(bool disposing)
		{
			// Cancels a pending card check only on one manufacturer and model pair, and only when
			// the card-reading kernel and its reader object exist.
			if (Sunmi.Paylib.SunmiPayKernel.Instance != null &&
				Sunmi.Paylib.SunmiPayKernel.Instance.MReadCardOptV2 != null && Xamarin.Essentials.DeviceInfo.Manufacturer == "SUNMI" && Xamarin.Essentials.DeviceInfo.Model == "P2-EU")
				Sunmi.Paylib.SunmiPayKernel.Instance.MReadCardOptV2.CancelCheckCard();

			if(AndroidBug5497WorkaroundForXamarinAndroid.Instance != null)
				AndroidBug5497WorkaroundForXamarinAndroid.Instance.RemoveListener();

			// The unsubscribe runs only on explicit disposal; the cleanup above also runs when
			// called from finalization.
			if (disposing)
				Event.Unsubscribe<CreditCardDto>("PaymentViewCreditCardRead");

			base.Dispose(disposing);


		}
	}

	public class WebViewPayClient : WebViewClient
	{
		public WebViewPayClient() { }
		public override void OnPageStarted(Android.Webkit.WebView view, string url, Android.Graphics.Bitmap favicon)
		{
			// Minified helper that installs window.Cookies. It must run before the next call,
			// which uses Cookies.set.
			string OnLoadFunction =
				@"!function(e){var n;if(""function""==typeof define&&define.amd&&(define(e),n=!0),""object""==typeof exports&&(module.exports=e(),n=!0),!n){var t=window.Cookies,o=window.Cookies=e();o.noConflict=function(){return window.Cookies=t,o}}}" +
				@"(function(){function e(){for(var e=0,n={};e<arguments.length;e++){var t=arguments[e];for(var o in t)n[o]=t[o]}return n}" +
				@"function n(e){return e.replace(/(%[0-9A-Z]{2})+/g,decodeURIComponent)}" +
				@"return function t(o){function r(){}function i(n,t,i){if(""undefined""!=typeof document){""number""==typeof(i=e({path:""/""},r.defaults,i)).expires&&(i.expires=new Date(1*new Date+864e5*i.expires)),i.expires=i.expires?i.expires.toUTCString():"""";" +
				@"try{var c=JSON.stringify(t);/^[\{\[]/.test(c)&&(t=c)}catch(e){}" +
				@"t=o.write?o.write(t,n):encodeURIComponent(String(t)).replace(/%(23|24|26|2B|3A|3C|3E|3D|2F|3F|40|5B|5D|5E|60|7B|7D|7C)/g,decodeURIComponent),n=encodeURIComponent(String(n)).replace(/%(23|24|26|2B|5E|60|7C)/g,decodeURIComponent).replace(/[\(\)]/g,escape);" +
				@"var f="""";for(var u in i)i[u]&&(f+=""; ""+u,!0!==i[u]&&(f+=""=""+i[u].split("";"")[0]));return document.cookie=n+""=""+t+f}}" +
				@"function c(e,t){if(""undefined""!=typeof document){for(var r={},i=document.cookie?document.cookie.split(""; ""):[],c=0;c<i.length;c++){var f=i[c].split(""=""),u=f.slice(1).join(""="");t||'""'!==u.charAt(0)||(u=u.slice(1,-1));" +
				@"try{var a=n(f[0]);if(u=(o.read||o)(u,a)||n(u),t)try{u=JSON.parse(u)}catch(e){}if(r[a]=u,e===a)break}catch(e){}}return e?r[e]:r}}" +
				@"return r.set=i,r.get=function(e){return c(e,!1)},r.getJSON=function(e){return c(e,!0)},r.remove=function(n,t){i(n,"""",e(t,{expires:-1}))},r.defaults={},r.withConverter=t,r}(function(){})});";

			view.EvaluateJavascript(OnLoadFunction, null);
			// Sets a cookie with value 1 on the parent domain. The helper turns the numeric
			// expires of 14 into days, at 864e5 ms per day.
			view.EvaluateJavascript(@"Cookies.set('apsipay.ismobileapp','1',{expires : 14, domain : '.portal.example' })", null);
			base.OnPageStarted(view, url, favicon);

			// Clears the cache, disk files included, at every page start and again when the page
			// finishes.
			view.ClearCache(true);

		}
		public override void OnPageFinished(Android.Webkit.WebView view, string url)
		{
			// Defines invokeCSharpAction in the loaded page so its script can hand data to the
			// registered JSBridge. It is redefined after every finished load.
			view.EvaluateJavascript("function invokeCSharpAction(data){jsBridge.invokeAction(data);}", null);
			base.OnPageFinished(view, url);
			view.ClearCache(true);
		}

		/// <summary>
		/// SSL errors are left to the base client's handling.
		/// </summary>
		public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
		{
			base.OnReceivedSslError(view, handler, error);
		}

	}




}
