/*
 * Code-behind for a payment page whose view model is built from a payment URL; on one device
 * model, leaving the page stops a pending card read and asks listeners to refresh connected person
 * details.
 */
using ZalleVia.CustomControls;
using ZalleVia.DS;
using ZalleVia.Helper;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Utility;


namespace ZalleVia.Modules.Persons
{
    public class CreditCardPageBase : Core.View.BaseViewPage
    {
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
        /// <summary>
        /// Autofac's TypedParameter matches by type, so the single string passed by CreditCardPage
        /// is what a string constructor parameter of CreditCardPageViewModel receives.
        /// </summary>
        public CreditCardPageBase(params TypedParameter[] paremeters)
        {
            base.InitViewModel<CreditCardPageViewModel>(paremeters);
        }
    }
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardPage : CreditCardPageBase
    {
        public CreditCardPage(string paymentUrl) : base(new TypedParameter(typeof(string), paymentUrl))
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Manufacturer and model must both match exactly; on any other device only the base
            // behaviour runs.
            if(DeviceInfo.Manufacturer == "SUNMI" && DeviceInfo.Model == "P2-EU")
            {
                DependencyService.Get<IPayService>().CancelRead();
                Event.Send("ConnectedPersonDetailRefresh");
            }
        }

    }
}
