/*
 * Label whose style comes from the app-wide MediumLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
	public class MediumLabel : Label
	{
		public MediumLabel()
		{
			Style = (Style)Application.Current.Resources["MediumLabelStyle"];
		}
	}
}
