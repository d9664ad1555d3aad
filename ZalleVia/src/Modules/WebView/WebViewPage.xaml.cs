/*
 * Shows a web page after normalizing its address, and keeps the most recently constructed page in
 * a static property.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.WebView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WebViewPage : ContentPage
    {
        public static WebViewPage Current { get; set; }

        public WebViewPage(string url, string pageTitle, bool isAnalyticsEnabled = true)
        {
            Current = this;
            this.Title = pageTitle;
            InitializeComponent();
            var _url = ClearUrl(url);
            
                try
                {
                    // A malformed address makes new Uri throw; the exception is only printed,
                    // leaving the view without a source.
                    this.apWebView.Source = new Uri(_url);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            
        }

        public string ClearUrl(string url)
        {
            var _url = url;

            if (_url.Contains(@"\"))
            {
                // For example, "a\b" becomes "a/b".
                _url = _url.Replace('\\', '/');
            }

            if (!_url.Contains("http"))
            {
                _url = "http://" + _url;
            }

            return _url;
        }
	}
}
