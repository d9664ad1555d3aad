/*
 * Shows a document from a URL. On Android, a URL ending in ".pdf" is downloaded and loaded into
 * the Syncfusion PDF viewer; any other URL goes into a WebView added to gridMain at runtime. The
 * static Current always points at the most recently constructed page.
 */
using Syncfusion.SfPdfViewer.XForms;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.WebView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfPreviewPage : ContentPage
    {
        public static PdfPreviewPage Current { get; set; }
        public PdfPreviewPage(string url, string pageTitle)
        {
            Current = this;
            Title = pageTitle;
            InitializeComponent();
            // The ordinal comparison is case-sensitive, so a URL ending in ".PDF" goes to the
            // WebView instead.
            if (Device.RuntimePlatform == "Android" && url.EndsWith(".pdf", StringComparison.Ordinal))
            {
                ShowPdf(url);
            }
            else
            {
                var webView = new Xamarin.Forms.WebView();

                gridMain.Children.Add(webView);
                try
                {
                    // new Uri throws on a relative or malformed URL; the error is only logged and
                    // the WebView stays empty.
                    webView.Source = new Uri(url);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Async void, so the constructor returns before the download finishes, and errors are
        /// handled only by the catch blocks here.
        /// </summary>
        private async void ShowPdf(string url)
        {
            try
            {
                indicator.IsVisible = true;
                var request = await new HttpClient().GetAsync(url);
                var streams = await request.Content.ReadAsStreamAsync();
                // LoadDocument is queued onto the main thread because it updates the viewer
                // control.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        pdfViewer.IsVisible = true;
                        pdfViewer.LoadDocument(streams);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        indicator.IsVisible = false;
                    }
                });
                // The delegate is only queued, so the indicator may be hidden before the document
                // has loaded.
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                indicator.IsVisible = false;
            }
        }
    }
}
