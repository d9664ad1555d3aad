/*
 * Label whose style comes from the app-wide MicroLabelStyle resource.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
	public class MicroLabel : Label
	{
		public MicroLabel()
		{
			Style = (Style)Application.Current.Resources["MicroLabelStyle"];
		}
	}
}
