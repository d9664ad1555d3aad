/*
 * Compiled-XAML search page whose constructor hands the block external id to its base as an
 * Autofac named parameter.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchApartment : SearchApartmentBase
    {
        #region Ctors
        public SearchApartment(string blockExternalId = "")
            : base(new NamedParameter("blockExternalId", blockExternalId))
        {
            // Builds the XAML-defined controls once the base constructor has run.
            InitializeComponent();
        }
        #endregion
    }
}
