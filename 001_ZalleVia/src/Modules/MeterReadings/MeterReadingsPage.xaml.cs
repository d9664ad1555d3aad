using ZalleVia.Globalization;
using ZalleVia.Modules.Buildings.Models;
using ZalleVia.Modules.BuildingSwitch;
using ZalleVia.Modules.MeterReadings.Models;
using ZalleVia.Utilities;
using ZalleVia.Utilities.Sentry;
using ZalleVia.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.MeterReadings
{
    /// <summary>
    /// Non-generic subclass so the XAML root can name this type; XAML cannot declare the generic
    /// ListPageBase&lt;MeterReadingViewModel&gt; directly.
    /// </summary>
    public class MeterReadingsPageBase : ListPageBase<MeterReadingViewModel>
    {
        public MeterReadingsPageBase(params Autofac.TypedParameter[] parameters) : base(parameters)
        {

        }
    }

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MeterReadingsPage : MeterReadingsPageBase
    {
		/// <summary>
		/// Passes no typed parameters to the base constructor.
		/// </summary>
		public MeterReadingsPage () : base()
		{
			InitializeComponent ();
		}
    }
}
