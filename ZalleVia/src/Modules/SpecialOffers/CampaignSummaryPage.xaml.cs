/*
 * Builds the campaign summary page, passing the campaign to the base constructor as an Autofac
 * parameter matched by its CampaignResultDto type.
 */
using Autofac;
using ZalleVia.Modules.SpecialOffers.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampaignSummaryPage : CampaignSummaryPageBase
    {
        public CampaignSummaryPage(CampaignResultDto campaign) : base(new TypedParameter(typeof(CampaignResultDto), campaign))
        {
            // Loads the compiled XAML after the base constructor has already run.
            InitializeComponent();
        }
    }
}
