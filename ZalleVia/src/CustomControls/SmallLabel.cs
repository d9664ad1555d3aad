/*
 * Label whose style comes from the app-wide SmallLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
	public class SmallLabel : Label
	{
		public SmallLabel()
		{
			Style = (Style)Application.Current.Resources["SmallLabelStyle"];
		}
	}
}
