/*
 * Label whose style comes from the app-wide LargeLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
	public class LargeLabel : Label
	{
		public LargeLabel()
		{
			Style = (Style)Application.Current.Resources["LargeLabelStyle"];
		}
	}
}
