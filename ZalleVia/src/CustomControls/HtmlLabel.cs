/*
 * Label whose style comes from the app-wide HtmlLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            Style = (Style)Application.Current.Resources["HtmlLabelStyle"];
        }
    }
}
