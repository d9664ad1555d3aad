/*
 * Defines the tour routes list page. The base class creates a TourRoutesViewModel from the given
 * parameters and declares the authority settings for navigation, while the partial class only
 * loads its compiled XAML.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.TourRoutes
{
    public class TourRoutesPageBase : BaseViewPage
    {
        public TourRoutesPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<TourRoutesViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1] { MenuAuthority.NeedTwoFactorSetup };
        public override string AuthorityCode => "TourRotes";
        public override bool UseAuthorityControlTemplate => true;
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourRoutesPage : TourRoutesPageBase
    {
        /// <summary>
        /// Parameterless, so the view model receives an empty parameter array.
        /// </summary>
        public TourRoutesPage() : base()
        {
            InitializeComponent();
        }
    }
}
