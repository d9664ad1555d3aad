/*
 * Compiled XAML page that hands its string id to the base class, then builds its XAML-defined
 * view.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampaignDetailPage : CampaignDetailPageBase
    {
        /// <summary>
        /// Autofac's TypedParameter matches by type, so the id fills a string constructor
        /// parameter.
        /// </summary>
        public CampaignDetailPage(string id) : base(new TypedParameter(typeof(string), id))
        {
            InitializeComponent();
        }
    }
}
