/*
 * Subclasses WebView without adding any members.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class PreviewWebView : WebView
    {
        public PreviewWebView()
        {
        }
    }
}
