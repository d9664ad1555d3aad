/*
 * Campaign list page that forwards its campaign type and applied-only flag to its base page.
 */
using ZalleVia.Modules.SpecialOffers.Models;

using Autofac;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampaignsPage : CampaignsPageBase
    {
        /// <summary>
        /// Autofac TypedParameter matches by type, so only one bool can be passed this way.
        /// </summary>
        public CampaignsPage(CampaignMarketingType campaignType, bool isOnlyApplied = false) :
            base(new TypedParameter(typeof(CampaignMarketingType), campaignType),
                new TypedParameter(typeof(bool), isOnlyApplied))
        {
            // Runs after the base constructor has received both parameters.
            InitializeComponent();
        }
    }
}
