/*
 * Label whose style comes from the app-wide XLargeLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
	public class XLargeLabel : Label
	{
		public XLargeLabel()
		{
			Style = (Style)Application.Current.Resources["XLargeLabelStyle"];
		}
	}
}
