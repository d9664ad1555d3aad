/*
 * Code-behind for the dashboard XAML page, which is compiled at build time.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Dashboard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DashboardView : DashboardViewBase
	{
		public DashboardView()
		{
			// Builds the controls declared in XAML; they don't exist before this call.
			InitializeComponent();
		}
	}
}
